/*
 * Creates a context bound to the UI type that UIManager resolves for "AcitivityConfirmView".
 */
using ZendaRa;

public class AcitivityConfirmContext : BaseContext
{
	public AcitivityConfirmContext() : base(UIManager.Instance.GetUIType("AcitivityConfirmView"))
	{

	}

}
