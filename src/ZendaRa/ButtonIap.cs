/*
 * Shows a product's price tag in priceText and makes the attached Button buy that product's id;
 * old listeners are removed first, so calling Init again replaces the purchase instead of adding a
 * second one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonIap : MonoBehaviour
    {
        public Text priceText;
        public void Init(IapProduct po)
        {
            priceText.text = po.priceTag;
            Button btn = GetComponent<Button>();
            if (btn == null) { Debug.LogError("CoinButton 为空"); return; }
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                PluginManager.Instance.BuyProduct(po.id);
            });
        }
    }
}
