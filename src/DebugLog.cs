/*
 * Draws a per-frame debug overlay for the Character on a parent object. It shows health, state and
 * the current movement's type name. For each configured attack it shows either a passive marker or
 * a use count with the live cooldown. The counters and SkillIndex are public fields that this
 * class only displays, and the overlay is blanked whenever the fight scene's global switch or the
 * local showLog flag is off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DebugLog : MonoBehaviour
{
    Text text;
    Character character;
    string log;
    
    //技能触发次数
    public int warningNum = 0;
    public int attack1Num = 0;
    public int attack2Num = 0;
    //最小距离的英雄（自己方+敌方）
    public Character MinDistanceCharacter1;
    public Character MinDistanceCharacter2;
    //技能进度

    public int SkillIndex = 0;

    public bool showLog = true;

    [SerializeField]
    Dictionary<string, AttackData> attackDataDictionary;
    void Start()
    {
        character = GetComponentInParent<Character>();
        text = GetComponent<Text>();
        showLog = true;
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
    }

    void Update()
    {
        // Clearing the text instead of disabling the component lets the overlay come back on the
        // next frame once both switches are on.
        if (!FightSceneManager.Instance.ShowDebugLog || !showLog)
        {
            text.text = "";
            return;
        }

        log = "";

        log += "<size=26><color=red>❤️</color></size>:" + character.Blood + @"/" + character.MaxBlood + "\n";

        log += "State: " + character.State.ToString() + "\n";

        // Only the part of the type name before its first underscore is shown, e.g. a type named
        // Walk_Fast appears as Walk.
        log += character.CurrentMovement.GetType().Name.Split('_')[0] + "\n";

        if (character.CharacterData.attackId_1 != null)
        {
            // The dictionary indexer throws if an attack id is missing from the attack config.
            if (attackDataDictionary[character.CharacterData.attackId_1].attackType ==AttackType.PassiveAttack)
            {
                log += "<color=#ff3077>ATK1 PassiveAttack</color>\n";
            }
            else
            {
                log += "ATK1 Count: " + attack1Num + "  CD:<color=red>" + character.Attacks.AttackList[0].CurrentCD.ToString("F1") + "</color>\n";
            }
        }
        // For the second slot "-1" also means no attack. ATK1 reads its cooldown from
        // AttackList[0] and ATK2 from AttackList[1].
        if (character.CharacterData.attackId_2 != null && !character.CharacterData.attackId_2.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_2].attackType ==AttackType.PassiveAttack)
            {
                log += "<color=#ff3077>ATK2 PassiveAttack</color>\n";
            }
            else
            {
                log += "ATK2 Count: " + attack2Num + "  CD:<color=red>" + character.Attacks.AttackList[1].CurrentCD.ToString("F1") + "</color>\n";
            }
        }

        //技能进度
        log += SkillIndex + "\n";
        text.text = log;
        
    }
}
