/*
 * Box shapes: square or circle.
 */
namespace ZendaRa.StrategyGameKit
{
    public enum BoxType
    {
        Square,
        Circle
    }
}
