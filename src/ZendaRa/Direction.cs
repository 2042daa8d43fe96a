/*
 * The four directions: up, down, left and right.
 */
namespace ZendaRa
{
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}
