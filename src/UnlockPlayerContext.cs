/*
 * Binds the "UnlockPlayerView" UI type. The constructor that takes an item stores it and sets the
 * static Instance and ID.
 */
using UnityEngine;
using ZendaRa;

public class UnlockPlayerContext : BaseContext
{
    public static UnlockPlayerContext Instance;
    /// <summary>
    /// The static fields keep the values from the last constructor call that took an item.
    /// </summary>
    public static string ID;
    public CharacterSelectItem csi;
    public UnlockPlayerContext() : base(Singleton<UIManager>.Instance.GetUIType("UnlockPlayerView"))
    {

    }
    public UnlockPlayerContext(CharacterSelectItem csi) : base(Singleton<UIManager>.Instance.GetUIType("UnlockPlayerView"))
    {
        Instance = this;
        this.csi = csi;
        // A null csi throws here, after Instance is already set.
        ID = csi.CharacterId;
    }
}
