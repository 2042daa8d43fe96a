namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The main-mission mode is named Stage, MainMission and Tutorial in different files; the three
    /// names are one value, so every check of the non-endless mode agrees.
    /// </summary>
    public enum GameMode
    {
        Stage,
        MainMission = Stage,
        Tutorial = Stage,
        Endless
    }
}
