/*
 * The game's currencies: gold, diamonds and gems.
 */
namespace ZendaRa
{
    public enum GameCashType
    {
        GOLD,
        DIAMOND,
        Gem
    }
}
