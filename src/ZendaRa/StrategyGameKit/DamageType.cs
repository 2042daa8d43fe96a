namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Kind of damage; no value is named in the code, only its name is read.
    /// </summary>
    public enum DamageType
    {
        Normal
    }
}
