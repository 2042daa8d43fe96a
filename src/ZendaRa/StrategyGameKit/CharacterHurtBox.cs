/*
 * Applies a hit from a damage box to a character: it pushes the target, works out and subtracts
 * damage, picks the target's next state, then adds any buffs the box carries. Init must run before
 * Damage, because it caches the owner, two global factors and the attack data table that the
 * damage formula reads. Damage(DamageInfo) runs these steps in a fixed order: push, damage
 * formula, final damage buff, rounding, blood change, death check, state change, and then
 * DealWithBuffIfExist. The overload with no parameters runs only the death check and the state
 * change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public class CharacterHurtBox : MonoBehaviour, IHurtable
	{
		protected Character character;

		public CharacterPart hurtPosition;

		private float defenceFactor;

		private float flatDamageFactor;

		/// <summary>
		/// Keyed by attack data id. For a leader attacker, an id that is not in the table makes the
		/// indexer in Damage throw KeyNotFoundException.
		/// </summary>
		private Dictionary<string, AttackData> attackDataDictionary;

		public virtual Character Character => character;

        public void Init(Character character)
        {
            this.character = character;
            this.defenceFactor = StrategyGameData.Instance.globalDataConfig.globalDataList[8].value;
            this.flatDamageFactor = StrategyGameData.Instance.globalDataConfig.globalDataList[9].value;
            this.attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
        }

		public virtual void Damage(DamageInfo info)
		{
			Character attacker = info.DamageBox.Character;
			DamageBoxData damageBoxData = info.DamageBox.DamageBoxData;
			Vector3 position = info.DamageBox.transform.position;

			// The push runs before any damage, so a fatal hit still moves the target. Super Armor
			// blocks the push here and the blast-up further down. An effect path of "-1" means no
			// effect is played.
			if (damageBoxData.targetShift > 0f && !this.character.ContainsBuff(BuffType.Buff_SuperArmor))
			{
				this.character.PushCharacter(damageBoxData.targetShift, damageBoxData.targetShiftTime);
				if (!damageBoxData.targetEffectResourcePath.Equals("-1"))
				{
					ParticleManager.Instance.PlayEffect(ParticleManager.RootPath + damageBoxData.targetEffectResourcePath, Quaternion.identity, position, this.character.transform, this.character.FacingDirection, false, -1f);
				}
			}
			// This stays "-1" unless the attacker is the leader player and the attack's level is
			// above zero. The same id is used again further down to look up addValue2.
			string skillLevelId = "-1";
			float damage;
			if (info.DamageBox.Character.IsLeaderPlayer)
			{
				if (this.attackDataDictionary[info.DamageBox.AttackDataId].Level > 0)
				{
					if (this.attackDataDictionary[info.DamageBox.AttackDataId].Level < 9)
					{
						// The id is the attack id followed by the next level as two digits. For
						// example, Level 3 on attack "A" gives "A04", while Level 9 goes to the
						// else branch and gives "A10".
						skillLevelId = info.DamageBox.AttackDataId + "0" + (this.attackDataDictionary[info.DamageBox.AttackDataId].Level + 1);
					}
					else
					{
						skillLevelId = info.DamageBox.AttackDataId + (this.attackDataDictionary[info.DamageBox.AttackDataId].Level + 1).ToString();
					}
					// Defence cuts damage by D*defenceFactor/(D*defenceFactor+1), which nears but
					// never reaches 1. With Defence 100, defenceFactor 0.01, flatDamageFactor 0.1
					// and Attack 200, the result is 200*(1-0.5+0.1)=120, then scaled by addValue1
					// plus the flat damageAddedValue.
					damage = attacker.AttackValue *( 1.0f - (this.character.DefenceValue * this.defenceFactor / (this.character.DefenceValue * this.defenceFactor + 1.0f)) + this.flatDamageFactor) * StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue1 + StrategyGameData.Instance.attackDataConfig.attackDataDictionary[info.DamageBox.AttackDataId].damageAddedValue;
				}
				else
				{
					// Level 0 leader attacks use the box's damageRate where the skill-level
					// multiplier would otherwise go.
					damage = attacker.AttackValue * (1.0f - (this.character.DefenceValue * this.defenceFactor / (this.character.DefenceValue * this.defenceFactor + 1.0f))+ this.flatDamageFactor) * info.DamageBox.DamageBoxData.damageRate + StrategyGameData.Instance.attackDataConfig.attackDataDictionary[info.DamageBox.AttackDataId].damageAddedValue;
				}
			}
			else
			{
				// flatDamageFactor is added here as flat damage after the multiplication, not
				// inside the multiplier as in the leader branches.
				damage = attacker.AttackValue * (1.0f - (this.character.DefenceValue * this.defenceFactor / (this.character.DefenceValue * this.defenceFactor + 1.0f))) + this.flatDamageFactor;
			}
			if (attacker.ContainsBuff(BuffType.Buff_FinalDamageChange))
			{
				// The buff gets the unrounded value, and rounding happens after it returns.
				damage = attacker.GetComponent<Buff_FinalDamageChange>().CalculateDamage(damage);
			}
			damage = Mathf.Round(damage);
			// Boxes flagged ToSelf skip the blood change but still go through the death check and
			// state changes below. The clamp keeps blood between 0 and MaxBlood, so a negative
			// damage value heals, but only up to MaxBlood.
			if ((info.DamageBox.DamageBoxData.attackTeamType & AttackTeamType.ToSelf) == AttackTeamType.None)
			{
				this.character.Blood = Mathf.Clamp(this.character.Blood - damage, 0f, this.character.MaxBlood);
			}
			// A target at zero blood returns here without getting buffs or a hit state. A frozen
			// target, or one already launched (BEAT_UP), is not set to DEAD by this branch.
			if (this.character.Blood <= 0f)
			{
				if (!this.character.ContainsBuff(BuffType.Buff_Freeze) && this.character.State != CharacterState.BEAT_UP)
				{
					this.character.State = CharacterState.DEAD;
				}
				return;
			}
			if (this.character.State == CharacterState.BEAT_UP)
			{
				// A target hit while already launched and in the air gains 0.2 times blastUpHeigh
				// on its remaining upward speed. If it is grounded, nothing is added.
				if (!this.character.Grounded && info.DamageBox.DamageBoxData.blastUpHeigh > 0f)
				{
					this.character.BlastUpMovement.BlastVelocityRemain += info.DamageBox.DamageBoxData.blastUpHeigh * 0.2f;
				}
			}
			else if (damageBoxData.canBlastUp)
			{
				// A character with no BlastUpMovement is not launched and also does not get the
				// DAMAGE state from the else branch.
				if (this.character.BlastUpMovement != null && !this.character.ContainsBuff(BuffType.Buff_Freeze) && !this.character.ContainsBuff(BuffType.Buff_SuperArmor))
				{
					this.character.State = CharacterState.BEAT_UP;
					// The launch speed is scaled by timeScale, but extra height added in midair
					// (the BEAT_UP branch above) is not.
					this.character.BlastUpMovement.BlastVelocityRemain = info.DamageBox.DamageBoxData.blastUpHeigh * Time.timeScale * 0.2f;
				}
			}
			else
			{
				// Dizzy and frozen targets keep their state. In any other state the target
				// switches to DAMAGE, and the info is stored for DamageMovement to use.
				if (this.character.State != CharacterState.BUFF_DIZZY)
				{
					if (this.character.State != CharacterState.BUFF_FROZEN)
					{
						this.character.State = CharacterState.DAMAGE;
						this.character.DamageMovement.DamageInfo = info;
					}
				}
			}
			if (info.DamageBox.Character.IsLeaderPlayer)
			{
				if (this.attackDataDictionary[info.DamageBox.AttackDataId].Level > 0)
				{
					// An addValue2 of -1 (within 0.0001) means the buff keeps its own value. Any
					// other value overrides that value.
					if (Mathf.Abs(StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue2 + 1f) < 0.0001f)
					{
						this.DealWithBuffIfExist(info);
					}
					else
					{
						this.DealWithBuffIfExist(info, true, StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary[skillLevelId].addValue2);
					}
				}
				else
				{
					this.DealWithBuffIfExist(info);
				}
			}
			else
			{
				this.DealWithBuffIfExist(info);
			}
		}

		/// <summary>
		/// This overload is for damage with no damage box, so DamageMovement gets null info. Unlike
		/// the other overload, it sets DEAD even when the state is BEAT_UP.
		/// </summary>
		public void Damage()
		{
			if (this.character.Blood <= 0f)
			{
				if (!character.ContainsBuff(BuffType.Buff_Freeze))
				{
					this.character.State = CharacterState.DEAD;
				}
				return;
			}
			if (this.character.State != CharacterState.BUFF_DIZZY)
			{
				if (this.character.State != CharacterState.BUFF_FROZEN)
				{
					this.character.State = CharacterState.DAMAGE;
					this.character.DamageMovement.DamageInfo = null;
				}
			}
		}

		/// <summary>
		/// buffId is a list split on '|', so "b1|b2" adds up to two buffs, and ids missing from the
		/// table are skipped. Freeze is skipped when the target has AntiFreeze or AntiFreeze_Temp,
		/// and Dizzy is skipped when it has AntiDizzy. Each continue jumps past the shared add
		/// below, so a buff is never added twice. Any other type falls out of the switch into that
		/// shared add.
		/// </summary>
		protected void DealWithBuffIfExist(DamageInfo info, bool overrideValue = false, float value = 0f)
		{
			string[] buffIds = info.DamageBox.DamageBoxData.buffId.Split('|');
			for (int i = 0; i < buffIds.Length; i++)
			{
				Dictionary<string, BuffData> buffDataDictionary = StrategyGameData.Instance.attackDataConfig.buffDataDictionary;
				if (buffDataDictionary.ContainsKey(buffIds[i]))
				{
					BuffData buffData = buffDataDictionary[buffIds[i]];
					switch (buffData.buffType)
					{
						case BuffType.Buff_Freeze:
							if (character.ContainsBuff(BuffType.Buff_AntiFreeze) || this.character.ContainsBuff(BuffType.Buff_AntiFreeze_Temp))
							{
								continue;
							}
							if (!overrideValue)
							{
								BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, this.character);
								continue;
							}
							BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, this.character);
							continue;
						case BuffType.Buff_Dizzy:
							if (character.ContainsBuff(BuffType.Buff_AntiDizzy))
							{
								continue;
							}
							if (!overrideValue)
							{
								BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, this.character);
								continue;
							}
							BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, this.character);
							continue;
					}
					if (!overrideValue)
					{
						BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData), info.DamageBox.Character, this.character);
					}
					else
					{
						BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(buffData, value), info.DamageBox.Character, this.character);
					}
				}
			}
		}
	}
}
