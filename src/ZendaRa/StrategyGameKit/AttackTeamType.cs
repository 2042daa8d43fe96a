namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Which teams an attack affects; tested with &amp; and compared with ==.
    /// </summary>
    [System.Flags]
    public enum AttackTeamType
    {
        None = 0,
        ToSelf = 1,
        ToAllOpponent = 2,
        ToAllTeammate = 4
    }
}
