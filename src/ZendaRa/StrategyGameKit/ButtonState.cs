namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// State of an input button or axis; NONE is the unset default.
    /// </summary>
    public enum ButtonState
    {
        NONE,
        DOWN,
        HELD,
        UP,
        DOWN_OR_HELD
    }
}
