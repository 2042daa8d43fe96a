using ZendaRa;

/// <summary>
/// The battle statistics screen, opened by FightView on GAME_FAIL outside the one-stage mode.
/// </summary>
public class StatsContext : BaseContext
{
    public StatsContext() : base(Singleton<UIManager>.Instance.GetUIType("StatsView"))
    {
    }
}
