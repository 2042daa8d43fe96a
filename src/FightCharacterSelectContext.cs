/*
 * Supplies the FightCharacterSelectView UI type to BaseContext, and the byte constructor also
 * writes the level index into a static field that every instance shares.
 */
using ZendaRa;

public class FightCharacterSelectContext : BaseContext {

    public static byte curLevelIndex;

    public FightCharacterSelectContext() :
        base(Singleton<UIManager>.Instance.GetUIType("FightCharacterSelectView"))
    {
    }

    public FightCharacterSelectContext(byte levelIndex) :
        base(Singleton<UIManager>.Instance.GetUIType("FightCharacterSelectView"))
    {
        curLevelIndex = levelIndex;
    }
}
