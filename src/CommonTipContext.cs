/*
 * Holds the settings for the CommonTipView UI: a text key and three flags, handed to BaseContext
 * with that view's UI type.
 */
using ZendaRa;

public class CommonTipContext : BaseContext
{

    public static CommonTipContext Instance;

    public CommonTipContext(string textKey, bool isWatchAds = false, bool isEndlessAccounts = false, bool isBuyDiamond = false) : base(Singleton<UIManager>.Instance.GetUIType("CommonTipView"))
    {
        // Each construction overwrites the static Instance with the newest context.
        Instance = this;
        this.textKey = textKey;
        this.isWatchAds = isWatchAds;
        this.isBuyDiamond = isBuyDiamond;
        this.isEndlessAccounts = isEndlessAccounts;
    }

    public string textKey;
    public bool isWatchAds;
    public bool isEndlessAccounts;
    public bool isBuyDiamond;
}
