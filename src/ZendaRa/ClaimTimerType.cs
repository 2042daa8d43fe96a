/*
 * Renaming a member changes the PlayerPrefs keys that ClaimTimerObject saves claims under.
 */
namespace ZendaRa
{
    public enum ClaimTimerType
    {
        None,
        DailyGift,
        FreeDiamond
    }
}
