/*
 * Builds one purchase button per store product under bg/items once, naming each object after its
 * product id. Refresh then looks up each first-purchase pack by that id and shows or hides it,
 * depending on whether a PlayerPrefs key exists. Refresh runs on every entry and on every
 * IAP_EVENT while the view is enabled.
 */
using System;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The diamond shop: one ButtonIap per store product. The first-purchase pack is offered until it
/// has been bought.
/// </summary>
public class Shop : BaseView
{
    private Transform items;

    public override void InitOnce()
    {
        items = transform.Find("bg/items");
        GameObject itemPrefab = Resources.Load<GameObject>("View/Common/ButtonIap");
        foreach (IapProduct product in ZendaRaData.Instance.iapProductDataList)
        {
            GameObject obj = GameObject.Instantiate(itemPrefab);
            // Naming the object after the product id lets Refresh find it with
            // items.Find(data.id); a pack id with no matching product is simply skipped.
            obj.name = product.id;
            obj.transform.SetParent(items, false);
            obj.GetComponent<ButtonIap>().Init(product);
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Called directly because the listener is off while the view is disabled, so opening the
        // shop always shows the current state.
        Refresh(this, EventArgs.Empty);
    }

    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, Refresh);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.IAP_EVENT, Refresh);
    }

    private void Refresh(object sender, EventArgs e)
    {
        // Only the key's presence counts; its stored value is never read.
        bool firstPurchaseOpen = !PlayerPrefs.HasKey(KeyCenter.FIRST_PURCHASE_IS_OVER);
        foreach (FirstPurchaseData data in StrategyGameData.Instance.firstPurchaseDataConfig.firstPurchaseDataList)
        {
            Transform item = items.Find(data.id);
            if (item != null)
            {
                item.gameObject.SetActive(firstPurchaseOpen);
            }
        }
    }
}
