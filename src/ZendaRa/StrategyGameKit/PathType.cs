/*
 * Names two path shapes: a straight line or a parabola.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum PathType
    {
        Straight,
        Parabola
    }
}
