/*
 * Exercises the battle skill buttons. Each test boots and enters a stage fight through
 * SMSceneManager, then waits for the first wave. It then presses a CombatSkillItem, drags the
 * mouse to an enemy's screen position and releases it. Afterwards it checks energy, damage, buffs,
 * button tint and cooldowns. The releases field counts SKILL_RELEASE events, which tells a real
 * cast from a refused one. Energy is set to 100 before a cast so its cost can be read off
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class SkillTest : GameTest
{
    /// <summary>
    /// Starts at 0 in every test because xUnit builds a new class instance per test. Only the
    /// listener added in StartBattle increments it.
    /// </summary>
    private int releases;

    /// <summary>Enters a stage battle through SMSceneManager and waits for the first wave (NPC 20101 ×2).</summary>
    private List<Character> StartBattle()
    {
        Boot();
        StrategyGameData.Instance.currentGameMode = GameMode.Stage;
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
        // Waits up to 500 frames and stops as soon as FightView exists. The listener is added
        // after that, and the 1.5 seconds that follow let the first wave appear.
        for (int i = 0; i < 500 && FightView.Instance == null; i++) Engine.Step();
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE, (s, e) => releases++);
        Engine.Run(1.5f);
        // Base units are left out, so the list holds only the wave's fighters.
        return CharacterLoader.Instance.OpponentTeamList.Where(c => !c.IsBase).ToList();
    }

    /// <summary>Presses the index-th skill button, drags the pointer onto the world point and releases it there.</summary>
    private static CombatSkillItem PressDragRelease(int index, Vector3 world)
    {
        CombatSkillItem item = FightView.Instance.transform.Find("box_skill/box").GetChild(index).GetComponent<CombatSkillItem>();
        // The mouse is set down at (900, 60) before OnPointerDown is called directly, so the
        // button already reads as held in the first stepped frame.
        Input.SetMouse(new Vector3(900, 60, 0), true);
        item.OnPointerDown(new PointerEventData(null));
        Engine.Step();
        // The target is converted through the main camera. The pointer moves there in one frame
        // and is released in the next.
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Input.SetMouse(screen, true);
        Engine.Step();
        Input.SetMouse(screen, false);
        Engine.Step();
        return item;
    }

    [Fact]
    public void ASkillDraggedOntoEnemiesSpendsItsEnergyHitsThemAndCarriesItsBuff()
    {
        List<Character> wave = StartBattle();
        Character target = wave[0];
        FightSceneManager.Instance.CurrentEnergy = 100;

        CombatSkillItem frost = PressDragRelease(1, target.transform.position);

        Assert.Equal(1, releases);
        Assert.Equal("10001", frost.GetSkillId());
        // From 100, frost must leave between 60 and 60.5, a cost of 40. The upper 0.5 allows for
        // any change over the three stepped frames of the drag.
        Assert.InRange(FightSceneManager.Instance.CurrentEnergy, 60f, 60.5f);
        // Right after the cast isSkillRelease is false, and one frame later the button is tinted
        // away from white. About 3.3 seconds later both are back.
        Assert.False(SceneController.Instance.isSkillRelease);
        Engine.Step();
        Assert.NotEqual(Color.white, frost.transform.Find("button_player").GetComponent<Image>().color);

        Engine.Run(0.3f);
        // 0.3 seconds after release the target must have lost blood and be frozen.
        Assert.True(target.Blood < target.NPCData.hp);
        Assert.Equal(CharacterState.BUFF_FROZEN, target.State);

        // The skill's end puts no cooldown on the hero's own attack, which has not fired yet.
        Attacks_Player hero = (Attacks_Player)FightSceneManager.Instance.MainPlayer.Attacks;
        // Steps up to 200 frames for the hero's skill attack to end before reading the first
        // attack's cooldown.
        for (int i = 0; i < 200 && hero.IsSkillAttacking; i++) Engine.Step();
        Assert.False(hero.IsSkillAttacking);
        Assert.Equal(0f, hero.AttackList[0].CurrentCD);

        Engine.Run(3f);
        Assert.True(SceneController.Instance.isSkillRelease);
        Assert.Equal(Color.white, frost.transform.Find("button_player").GetComponent<Image>().color);
        // The frozen state must also have worn off within those 3 seconds.
        Assert.NotEqual(CharacterState.BUFF_FROZEN, target.State);
    }

    [Fact]
    public void AFireballBurnsAnEnemyThatStepsIntoItAfterItsFirstHit()
    {
        // The second grunt is out of the area at the first hit and steps into it while it burns.
        List<Character> wave = StartBattle();
        Character first = wave[0], second = wave[1];
        second.transform.position += new Vector3(4f, 0f, 0f);
        FightSceneManager.Instance.CurrentEnergy = 100;
        PressDragRelease(0, first.transform.position);
        // Steps until the first hit lands, for up to 50 frames. The second grunt is therefore
        // checked at the moment of that first hit.
        for (int i = 0; i < 50 && first.Blood == first.NPCData.hp; i++) Engine.Step();
        Assert.True(first.Blood < first.NPCData.hp);
        Assert.Equal(second.NPCData.hp, second.Blood);

        // A single frame inside the area must be enough for the second grunt to take damage while
        // the fireball still burns.
        second.transform.position = first.transform.position;
        Engine.Step();
        Assert.True(second.Blood < second.NPCData.hp);
    }

    [Fact]
    public void ARushFromFrostEndsAfterItsDurationAlsoWhenFrostHitsAgain()
    {
        // Frost carries buff row 3, made a rush: +0.5 speed after 0.5 s, for 2 s.
        List<Character> wave = StartBattle();
        AttackDataConfig attacks = StrategyGameData.Instance.attackDataConfig;
        attacks.damageBoxDataDictionary["1000101"].buffId = "3";
        attacks.buffDataDictionary["3"].buffType = BuffType.Buff_Rush;
        attacks.buffDataDictionary["3"].value = 0.5f;
        attacks.buffDataDictionary["3"].duration = 2f;
        Character target = wave[0];
        // Moves the other grunt 4 units away, as the fireball test does to keep it out of the
        // area.
        wave[1].transform.position += new Vector3(4f, 0f, 0f);
        float speed = target.CharacterData.speed_forward;
        FightSceneManager.Instance.CurrentEnergy = 100;

        // Two casts 1.2 seconds apart: the second lands while the first rush is on, and speed must
        // read base + 0.5 after each, never base + 1.0.
        for (int shot = 0; shot < 2; shot++)
        {
            PressDragRelease(1, target.transform.position);
            Engine.Run(1.2f);
            Assert.True(target.ContainsBuff(BuffType.Buff_Rush));
            Assert.Equal(speed + 0.5f, target.CharacterData.speed_forward);
        }
        // Two more seconds must clear the rush and return speed exactly to its stored base, with
        // both casts counted as releases.
        Engine.Run(2f);
        Assert.Equal(2, releases);
        Assert.False(target.ContainsBuff(BuffType.Buff_Rush));
        Assert.Equal(speed, target.CharacterData.speed_forward);
    }

    [Fact]
    public void APressWithoutEnoughEnergyOrReleasedOnTheButtonReleasesNothing()
    {
        List<Character> wave = StartBattle();
        FightSceneManager.Instance.CurrentEnergy = 10;
        // With only 10 energy, the full press, drag and release must release nothing.
        PressDragRelease(0, wave[0].transform.position);

        FightSceneManager.Instance.CurrentEnergy = 100;
        // The second attempt has enough energy, but the mouse is released where it already was, so
        // the drop happens over the button.
        CombatSkillItem fireball = FightView.Instance.transform.Find("box_skill/box").GetChild(0).GetComponent<CombatSkillItem>();
        fireball.OnPointerDown(new PointerEventData(null));
        Input.SetMouse(Input.mousePosition, true);
        Engine.Step();
        Input.SetMouse(Input.mousePosition, false);
        Engine.Run(0.5f);

        Assert.Equal(0, releases);
        Assert.All(wave, c => Assert.Equal(c.NPCData.hp, c.Blood));
        // Energy may sit less than 1 below 100, which shows neither attempt took a skill's cost.
        Assert.True(FightSceneManager.Instance.CurrentEnergy >= 100 - 1);
    }

    [Fact]
    public void AnUpgradedFireballHitsHarderThanAtTheLevelBefore()
    {
        float[] hits = new float[2];
        for (int level = 0; level < hits.Length; level++)
        {
            // Clears the previous round's battle, so the second StartBattle boots afresh.
            Engine.Reset();
            Character target = StartBattle()[0];
            // The level is set after the battle starts and before the cast; the hit size is hp
            // minus blood after 0.3 seconds.
            StrategyGameData.Instance.attackDataConfig.attackDataDictionary["10000"].Level = level;
            FightSceneManager.Instance.CurrentEnergy = 100;
            PressDragRelease(0, target.transform.position);
            Engine.Run(0.3f);
            hits[level] = target.NPCData.hp - target.Blood;
        }
        Assert.True(hits[0] > 0);
        Assert.True(hits[1] > hits[0], "level 1 hits for " + hits[1] + ", level 0 for " + hits[0]);
    }
}
