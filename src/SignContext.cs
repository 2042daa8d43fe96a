/*
 * Binds the UI type that UIManager registers under the name "SignView".
 */
using UnityEngine;
using ZendaRa;

public class SignContext : BaseContext
{
    public SignContext() : base(Singleton<UIManager>.Instance.GetUIType("SignView"))
    {
    }
}
