using System;
using ZendaRa;

/// <summary>
/// The upgrade screen of a carousel character; callback rebuilds the model after an upgrade.
/// </summary>
public class UpgradePlayerContext : BaseContext
{
    /// <summary>
    /// The latest one built: TeamCosplay builds one for the model it rebuilds, so an open upgrade
    /// screen goes on with that model.
    /// </summary>
    public static UpgradePlayerContext Instance;
    public CharacterSelectItem csi;
    public Action<CharacterSelectItem> callback;

    public UpgradePlayerContext(CharacterSelectItem csi, Action<CharacterSelectItem> callback) : base(Singleton<UIManager>.Instance.GetUIType("UpgradePlayerView"))
    {
        Instance = this;
        this.csi = csi;
        this.callback = callback;
    }
}
