using ZendaRa;

/// <summary>
/// The win screen, opened by FightView on GAME_WIN.
/// </summary>
public class WinContext : BaseContext
{
    public WinContext() : base(Singleton<UIManager>.Instance.GetUIType("WinView"))
    {
    }
}
