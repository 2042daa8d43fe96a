namespace ZendaRa
{
    /// <summary>
    /// The home screen's main menu, the first context HomeSceneManager pushes.
    /// </summary>
    public class HomeSceneMainMenuContext : Context
    {
        public HomeSceneMainMenuContext() : base(Singleton<UIManager>.Instance.GetUIType("HomeSceneMainMenuView"))
        {
        }
    }
}
