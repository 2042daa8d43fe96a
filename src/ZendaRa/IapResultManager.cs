using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Listens for purchase results (IAP_EVENT) and logs them.
    /// </summary>
    [DisallowMultipleComponent]
    public class IapResultManager : MonoBehaviour
    {
        void OnEnable()
        {
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, OnIapEvent);
        }

        void OnDisable()
        {
            Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.IAP_EVENT, OnIapEvent);
        }

        private void OnIapEvent(object sender, EventArgs e)
        {
            IapEventArgs args = e as IapEventArgs;
            if (args == null)
            {
                Debug.Log("IAP: purchases restored");
                return;
            }
            Debug.Log("IAP: " + args.ProductId + (args.Success ? " purchased" : " failed"));
        }
    }
}
