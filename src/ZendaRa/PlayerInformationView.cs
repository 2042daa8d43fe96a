using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// The hero's weapon and equipment: each upgrades to the row its next-level id names, paid with
    /// gold or ad credits, and the profile saves the new WeaponId / EquipId, which the battle reads.
    /// Where there is no next row the buttons show full level.
    /// </summary>
    public class PlayerInformationView : BaseView
    {
        public override void OnEnter(BaseContext context)
        {
            base.OnEnter(context);
            Refresh();
        }

        public override void OnExit(BaseContext context)
        {
            base.OnExit(context);
            Singleton<UIManager>.Instance.DestroySingleUI(context.ViewType);
        }

        private void Refresh()
        {
            StrategyGameProfile profile = StrategyGameData.Instance.profile;
            Dictionary<string, WeaponData> weapons = StrategyGameData.Instance.weaponConfig.weaponDataDictionary;
            Dictionary<string, EquipData> equips = StrategyGameData.Instance.equipConfig.equipDataDictionary;
            WeaponData weapon = weapons[profile.WeaponId];
            EquipData equip = equips[profile.EquipId];
            transform.Find("Weapon/Attack").GetComponent<Text>().text = weapon.Attack.ToString();
            transform.Find("Equip/Hp").GetComponent<Text>().text = equip.hp.ToString();

            bool weaponFull = !weapons.ContainsKey(weapon.NextLevelId);
            WeaponData nextWeapon = weaponFull ? weapon : weapons[weapon.NextLevelId];
            Init(transform.Find("Weapon"), nextWeapon, () => { profile.WeaponId = nextWeapon.Id; Refresh(); }, weaponFull);

            bool equipFull = !equips.ContainsKey(equip.nextLevelId);
            EquipData nextEquip = equipFull ? equip : equips[equip.nextLevelId];
            Init(transform.Find("Equip"), nextEquip, () => { profile.EquipId = nextEquip.id; Refresh(); }, equipFull);
        }

        private static void Init(Transform box, ZendaRaObject next, Action paid, bool isFullLevel)
        {
            box.Find("ButtonCoin").GetComponent<ButtonCoin>().Init(next, paid, isFullLevel);
            box.Find("ButtonAds").GetComponent<ButtonAds>().Init(next, paid, isFullLevel);
        }
    }
}
