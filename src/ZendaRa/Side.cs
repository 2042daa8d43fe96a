namespace ZendaRa
{
    /// <summary>
    /// The eight neighbours of a grid cell.
    /// </summary>
    public enum Side
    {
        Right,
        TopRight,
        Top,
        TopLeft,
        Left,
        BottomLeft,
        Bottom,
        BottomRight
    }
}
