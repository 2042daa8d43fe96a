namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A character's state; the movement whose characterState equals it has control.
    /// </summary>
    public enum CharacterState
    {
        IDLE_FIGHT,
        IDLE_FREE,
        GROUND,
        DAMAGE,
        DEAD,
        DODGE,
        STAND_UP,
        BEAT_UP,
        BUFF_DIZZY,
        BUFF_FROZEN
    }
}
