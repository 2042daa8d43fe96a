using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// Upgrades a carousel character as UpgradeCoreView does the base; each upgrade hands the model to
/// the context's callback (the carousel reskins it).
/// </summary>
public class UpgradePlayerView : UpgradeCoreView
{
    protected override CharacterData GetCharacterData(BaseContext context)
    {
        return StrategyGameData.Instance.characterDataConfig.characterDataDictionary[((UpgradePlayerContext)context).csi.CharacterId];
    }

    /// <summary>
    /// The callback rebuilds the model and, with it, UpgradePlayerContext.Instance.
    /// </summary>
    protected override void OnUpgraded()
    {
        UpgradePlayerContext.Instance.callback(UpgradePlayerContext.Instance.csi);
    }
}
