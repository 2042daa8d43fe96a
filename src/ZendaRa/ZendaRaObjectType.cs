namespace ZendaRa
{
    /// <summary>
    /// The kind of ZendaRaObject row a cost button pays for.
    /// </summary>
    public enum ZendaRaObjectType
    {
        CHARACTER,
        CHARACTERGROW,
        WEAPON,
        EQUIPMENT,
        COMBATSLOT,
        COMBATMAGICSLOT
    }
}
