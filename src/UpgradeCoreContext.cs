/*
 * Binds the UI type that UIManager registers under the name "UpgradeCoreView".
 */
using UnityEngine;
using ZendaRa;

public class UpgradeCoreContext : BaseContext
{
    public UpgradeCoreContext() : base(Singleton<UIManager>.Instance.GetUIType("UpgradeCoreView"))
    {
    }
}
