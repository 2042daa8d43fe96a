/*
 * Creates a context bound to the UI type that UIManager resolves under the name "Shop".
 */
using ZendaRa;

public class BuyCoinContext : BaseContext
{
	public BuyCoinContext() : base(UIManager.Instance.GetUIType("Shop"))
	{

	}
}
