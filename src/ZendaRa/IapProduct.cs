/*
 * Serializable purchase product record whose priceTag reads "?" until a price is set.
 */
namespace ZendaRa
{
    [System.Serializable]
    public class IapProduct
    {
        public string id;
        public string iapKey;
        public float price;
        public string priceTag = "?";
    }
}
