/*
 * Two team values: Player and Opponent.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum TeamType
    {
        Player,
        Opponent
    }
}
