/*
 * Binds the UI type that UIManager registers under the name "RateUsView".
 */
using UnityEngine;
using ZendaRa;

public class RateUsContext : BaseContext
{
    public RateUsContext() : base(Singleton<UIManager>.Instance.GetUIType("RateUsView"))
    {
    }
}
