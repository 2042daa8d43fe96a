/*
 * Checks the boot sequence. A single boot must load the data tables and add the scene, purchase
 * and purchase-result managers to the framework object. Values changed after one boot must come
 * back after an engine reset and a second boot. That second boot reads the same data folder, which
 * GameTest creates for each test.
 */
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class BootTest : GameTest
{
    [Fact]
    public void BootLoadsTheTablesAndAddsTheManagers()
    {
        ZendaRaFramework framework = Boot();

        StrategyGameData data = StrategyGameData.Instance;
        Assert.Contains("110", data.characterDataConfig.characterDataDictionary.Keys);
        Assert.Contains("110", data.globalDataConfig.globalDataDictionary.Keys);
        Assert.Contains(data.profile.WeaponId, data.weaponConfig.weaponDataDictionary.Keys);
        Assert.NotEmpty(data.attackDataConfig.attackDataDictionary);
        Assert.NotNull(ZendaRaData.Instance.iapProductDataDictionary);
        Assert.NotNull(framework.GetComponent<SMSceneManager>());
        Assert.NotNull(framework.GetComponent<XJIAPManager>());
        Assert.NotNull(framework.GetComponent<IapResultManager>());
        Assert.True(TimeManager.Instance.TimeStamp > 0);
    }

    [Fact]
    public void ProfileAndCharacterSavesAreReadBackOnTheNextBoot()
    {
        Boot();
        StrategyGameProfile profile = StrategyGameData.Instance.profile;
        int gold = profile.Gold;
        int gap = 0;
        profile.goldRefreshEvent += g => gap = g;
        profile.Gold += 250;
        Assert.Equal(250, gap);
        StrategyGameData.Instance.characterDataConfig.characterDataDictionary["110"].Level = 3;

        // The reset sits between the two boots, so the asserts below can only pass if the second
        // boot loads the gold and level changed above.
        Engine.Reset();
        Boot();
        Assert.Equal(gold + 250, StrategyGameData.Instance.profile.Gold);
        Assert.Equal(3, StrategyGameData.Instance.characterDataConfig.characterDataDictionary["110"].Level);
    }
}
