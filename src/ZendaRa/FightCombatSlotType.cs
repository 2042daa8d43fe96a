namespace ZendaRa
{
    /// <summary>
    /// A fight slot holds a character or a magic skill.
    /// </summary>
    public enum FightCombatSlotType
    {
        Character,
        Magic
    }
}
