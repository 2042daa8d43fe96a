/*
 * Scriptable data asset whose Init publishes it as the static Instance and builds the UI sprite
 * lookups.
 */
using UnityEngine;
using ZendaRa;
public class WiardGameData : XJScriptableObject {
    public static WiardGameData Instance;
    public DisplayUISprite UISpriteArray;
    public override void Init() {
        base.Init();
        Instance = this;
        UISpriteArray.Init();
    }
}
