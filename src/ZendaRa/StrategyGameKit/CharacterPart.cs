namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The body part a hit collider stands for, taken from the collider's tag.
    /// </summary>
    public enum CharacterPart
    {
        Head,
        Body
    }
}
