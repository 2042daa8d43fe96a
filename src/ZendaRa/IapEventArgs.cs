using System;

namespace ZendaRa
{
    /// <summary>
    /// Result of a purchase: whether it went through, and the product.
    /// </summary>
    public class IapEventArgs : EventArgs
    {
        public bool Success { get; private set; }

        public string ProductId { get; private set; }

        public IapEventArgs(bool success, string productId)
        {
            Success = success;
            ProductId = productId;
        }
    }
}
