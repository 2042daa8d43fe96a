namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The battle modes. Stage is the one non-endless mode the battle code reads; MainMission and
    /// Tutorial are kept as names only.
    /// </summary>
    public enum GameMode
    {
        Stage,
        MainMission,
        Tutorial,
        Endless
    }
}
