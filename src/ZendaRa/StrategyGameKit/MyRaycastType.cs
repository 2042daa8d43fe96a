namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Flags tested with MyRaycastTypeExtensions.Contains; no value is named in the code.
    /// </summary>
    [System.Flags]
    public enum MyRaycastType
    {
        None = 0
    }
}
