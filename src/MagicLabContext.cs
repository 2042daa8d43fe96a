/*
 * Context for MagicLabView, whose view type UIManager looks up by name.
 */
using ZendaRa;

public class MagicLabContext : BaseContext
{
    public MagicLabContext() : base(Singleton<UIManager>.Instance.GetUIType("MagicLabView"))
    {
    }
}
