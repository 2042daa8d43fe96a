namespace ZendaRa
{
    /// <summary>
    /// Which home view to open when returning from a fight.
    /// </summary>
    public enum EnterHomeSceneMode
    {
        HomeView,
        HomeView_Character,
        HomeView_Map
    }
}
