using System;

/// <summary>
/// Describes one diamond purchase option and the store product it maps to.
/// </summary>
[Serializable]
public class RechargeData {
    public string id;//充值项id
    public int diamondCount;//钻石数量
    public string rechargeId;//关联的充值商品名
}
