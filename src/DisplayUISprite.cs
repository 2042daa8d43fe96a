/*
 * Holds serialized UI sprite arrays, and Init turns skillIcons and goldAdsDiamond into lookups
 * keyed by sprite name; both dictionaries stay null until Init runs, which WiardGameData.Init
 * does.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
[System.Serializable]
public class DisplayUISprite {
    public Sprite[] mySprites;
    public Sprite[] CongratulationViewArray;
    public Sprite[] halfWeaponSprites;
    public Sprite[] bloodSprites;
    public Sprite[] playerSprites;
    public Sprite[] playerWeaponSprites;
    public Sprite[] playerEquipSprites;
    public Sprite[] EquipSprites;
    public Sprite[] playerIconSprites;
    public Sprite[] skillIcons;
    public Sprite[] goldAdsDiamond;
    public Dictionary<string, Sprite> skillIconsDictionary;
    public Dictionary<string, Sprite> goldAdsDiamondDictionary;
    public void Init() {
        // ToDictionary throws if two sprites share a name or if an array is null.
        skillIconsDictionary = skillIcons.ToDictionary(sprite => sprite.name, sprite => sprite);
        goldAdsDiamondDictionary = goldAdsDiamond.ToDictionary(sprite => sprite.name, sprite => sprite);
    }
}
