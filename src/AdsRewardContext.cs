/*
 * Creates a context bound to the UI type that UIManager resolves for "AdsRewardView".
 */
using ZendaRa;

public class AdsRewardContext : BaseContext
{
    public AdsRewardContext() : base(UIManager.Instance.GetUIType("AdsRewardView"))
    {

    }
}
