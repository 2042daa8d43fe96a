/*
 * Carries a combat slot type and id into a "BuySlotView" context, and each new context replaces
 * the static Instance.
 */
using ZendaRa;

public class BuySlotContext : BaseContext
{
	public static BuySlotContext Instance;

	public FightCombatSlotType fightCombatSlotType;
	public string id;
	public BuySlotContext(FightCombatSlotType fightCombatSlotType,string id) : base(UIManager.Instance.GetUIType("BuySlotView"))
	{
		Instance = this;
		this.fightCombatSlotType = fightCombatSlotType;
		this.id = id;
	}

}
