/*
 * Creates a context bound to the UI type that UIManager resolves for "AcitivityView".
 */
using ZendaRa;

public class AcitivityContext : BaseContext
{
	public AcitivityContext() : base(UIManager.Instance.GetUIType("AcitivityView"))
	{

	}
}
