/*
 * Builds a context bound to the UI type the UIManager singleton returns for
 * "PlayerInformationView".
 */
using UnityEngine;
using ZendaRa;


namespace ZendaRa
{
    public class PlayerInformationContext : BaseContext
    {
        public PlayerInformationContext()
            : base(Singleton<UIManager>.Instance.GetUIType("PlayerInformationView"))
        {
        }
    }
}
