namespace ZendaRa
{
    /// <summary>
    /// Where an interstitial ad is requested in the game's flow.
    /// </summary>
    public enum AdsPosition
    {
        GameStart,
        GameMiddle,
        GameEnd
    }
}
