namespace ZendaRa
{
    /// <summary>
    /// Direction a floating text drifts.
    /// </summary>
    public enum FloatDirection
    {
        UP,
        LEFT,
        RIGHT
    }
}
