/*
 * Credits purchases while the component is enabled. A successful IAP_EVENT adds the diamonds of
 * every recharge row that matches the product. If the product has a first-purchase entry and the
 * PlayerPrefs flag is unset, it also adds that entry's gold and diamonds. Events that carry no
 * IapEventArgs are only logged.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// Listens for purchase results (IAP_EVENT) and gives the goods the data ties to a bought
    /// product: the diamonds of its recharge row, and the first-purchase bonus once.
    /// </summary>
    [DisallowMultipleComponent]
    public class IapResultManager : MonoBehaviour
    {
        /// <summary>
        /// This pairs with OnDisable, so a disabled or destroyed manager stops crediting purchases.
        /// </summary>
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
            if (!args.Success)
            {
                return;
            }
            StrategyGameProfile profile = StrategyGameData.Instance.profile;
            // Every matching row pays, so two rows sharing one rechargeId would both add their
            // diamonds.
            foreach (RechargeData data in StrategyGameData.Instance.rechargeDataConfig.rechargeDataList)
            {
                if (data.rechargeId == args.ProductId)
                {
                    profile.Diamond += data.diamondCount;
                }
            }
            FirstPurchaseData first;
            // The flag lives in PlayerPrefs rather than the profile, and it is set for the first
            // bonus product bought. Later purchases, even of another bonus product, then get only
            // their recharge diamonds.
            if (StrategyGameData.Instance.firstPurchaseDataConfig.firstPurchaseDataDictionary.TryGetValue(args.ProductId, out first)
                && !PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER))
            {
                PlayerPrefs.SetInt(KeyCenter.FIRST_PURCHASE_IS_OVER, 1);
                profile.Gold += first.gold;
                profile.Diamond += first.diamond;
            }
        }
    }
}
