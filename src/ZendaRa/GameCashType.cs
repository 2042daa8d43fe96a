namespace ZendaRa
{
    /// <summary>
    /// Drops name diamonds Gem and the pickup names them DIAMOND; both are one value.
    /// </summary>
    public enum GameCashType
    {
        GOLD,
        DIAMOND,
        Gem = DIAMOND
    }
}
