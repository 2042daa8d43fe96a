using System;
using ZendaRa;

/// <summary>
/// The upgrade screen of a carousel character; callback rebuilds the model after an upgrade.
/// </summary>
public class UpgradePlayerContext : BaseContext
{
    public CharacterSelectItem csi;
    public Action<CharacterSelectItem> callback;

    public UpgradePlayerContext(CharacterSelectItem csi, Action<CharacterSelectItem> callback) : base(Singleton<UIManager>.Instance.GetUIType("UpgradePlayerView"))
    {
        this.csi = csi;
        this.callback = callback;
    }
}
