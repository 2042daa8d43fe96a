/*
 * Rolls loot for defeated characters and spawns pooled coin or diamond pickups that scatter around
 * the character and are handed to GoldItem. GetDropPack picks one item from the character's drop
 * package by weighted roll, Drop spawns pickups for a chosen item, and CreateDropPack does both
 * without the drop-chance roll. The screen positions of the gold and diamond counters are found by
 * the Init coroutine, or on the first Drop or CreateDropPack call if they are still missing.
 * TotalGold and TotalDiamond are zeroed on Awake and by Clear.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
using System.Collections;
using System.Collections.Generic;

public class DropPackManager : MonoBehaviour {

	/// <summary>
	/// Set by Awake, so the most recently woken instance is the one other code reaches.
	/// </summary>
	public static DropPackManager Instance;
	//默认位置，动态设置
	const float radius = 0.6f;
	const float flyTime_min = 1.0f;
	const float flyTime_max = 1.3f;

	Character character;
	/// <summary>
	/// Scratch values, along with dropAngle and dropDistance, that are reused by every roll and
	/// every spawned pickup and carry nothing between calls.
	/// </summary>
	float chanceRemain;
	float dropAngle, dropDistance;
	//实际获取数值
	public int TotalGold;
	public int TotalDiamond;

	GameObject dropItemObject;
	GoldItem goldItem;

	//金币、钻石飞向的UI位置
	public Vector3 UI_diamond_position;
	/// <summary>
	/// Init stores these positions with z set to 0, while the on-demand lookup in Drop and
	/// CreateDropPack stores z as -2.
	/// </summary>
	public Vector3 UI_gold_position;

	public Transform UI_diamond;
	public Transform UI_gold;

	void Awake(){
		Instance = this;
		TotalGold = 0;
		TotalDiamond = 0;
		UI_diamond_position = Vector3.zero;
		UI_gold_position = Vector3.zero;
		StartCoroutine(Init());
	}

	/// <summary>
	/// Runs until both counters are found. Each pass looks up a missing counter, waiting a frame, or
	/// projects a found counter's world position to screen space and sets z to 0 so only x and y
	/// are used.
	/// </summary>
	IEnumerator Init()
	{
		while (UI_gold == null || UI_diamond == null)
		{
			if (UI_diamond == null)
			{
				UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
				yield return null;
			}
			else
			{
				UI_diamond_position = UI_diamond.position;

				UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
				UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, 0);
			}
			if (UI_gold == null)
			{
				UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
				yield return null;
			}
			else
			{
				UI_gold_position = UI_gold.position;
				UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
				UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, 0);
			}
		}
		StopCoroutine("Init");
	}

	public void Clear(){
		TotalGold = 0;
		TotalDiamond = 0;
	}

	public int GetTotalGold(){
		return TotalGold;
	}

	public int GetTotalDiamond(){
		return TotalDiamond;
	}

	public DropItem GetDropPack(Character character){
		// Rolls against the NPC's dropChance: with 0.3 a drop happens when the roll is below 0.3,
		// and with 0 nothing ever drops.
		if(character.NPCData.dropChance <= Random.Range(0f, 1f)) return null; 
		// The NPC's dropPackageId must be a key of the package dictionary, otherwise the lookup
		// throws.
		DropPackageData packageData = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.NPCData.dropPackageId];
		// Weighted pick: each item's chance is subtracted from the roll until the roll falls under
		// one. With chances 0.5, 0.3 and 0.2 and a roll of 0.65, the first check fails, 0.15
		// remains, and the second item is returned.
		chanceRemain = Random.Range(0f, 1f);
		for (int i = 0; i < packageData.dropItemList.Count; i++)
		{
			if (chanceRemain < packageData.dropItemList[i].chance)
			{
				return packageData.dropItemList[i];
			}
			chanceRemain -= packageData.dropItemList[i].chance;
		}
		// Reached when the chances add up to less than the roll, so nothing drops.
		return null;
	}

	public void Drop(Character character, DropItem dropItem, Vector3 characterPosition){
		// Looks the counters up on demand when Init has not found them yet; this needs a
		// UIRoot-tagged object with the child path present.
		if(UI_diamond == null)
		{
			UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
			UI_diamond_position = UI_diamond.position;

			UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
			UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, -2);
		}
		if(UI_gold == null)
		{
			UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
			UI_gold_position = UI_gold.position;
			UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
			UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, -2);
		}
		int dropCount = dropItem.currency;

		// One pickup per 8 units of currency, using integer division and held between 1 and 7: 20
		// gives 2, 3 gives 1, and 100 gives 7.
		dropCount = Mathf.Clamp(dropCount/8,1,7);

		for(int i = 0; i < dropCount; i++){
			//坐标计算
			dropAngle = Random.Range(0f, 2 * Mathf.PI);
			dropDistance = Random.Range(0f, radius);
			if(dropItem.cashType == GameCashType.DIAMOND){
				dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/zuanshi");
				AudioManager.Instance.PlayTone("diaoluozuanshi");
			}
			else{
				dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/Gold");
				AudioManager.Instance.PlayTone("diaojinbi");
			}
			// The pooled prefab must carry a GoldItem component. The last argument passed to it is
			// true only for the first pickup of a drop.
			goldItem = dropItemObject.GetComponent<GoldItem>();
			// Each pickup starts 1 unit above the character. Flight time is 1 + dropDistance / 0.6 * 0.3,
			// so it ranges from 1.0 at the centre to 1.3 at the edge.
			goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, -2)
				, characterPosition + new Vector3(dropDistance * Mathf.Cos (dropAngle), dropDistance * (Mathf.Sin(dropAngle) / 2), -2)
				, flyTime_min + dropDistance / radius * (flyTime_max - flyTime_min)
				, dropItem.cashType
				, character.CharacterData.selfType
				, dropItem
				, i==0
			);
		}
		
	}

	/// <summary>
	/// Unlike GetDropPack followed by Drop, this skips the dropChance roll, so the package always
	/// gets a weighted pick, and it loads pickups from different prefab paths.
	/// </summary>
	public void CreateDropPack(Character character, Vector3 characterPosition){
		if(UI_diamond == null)
		{
		UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
		UI_diamond_position = UI_diamond.position;
		
		UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
		UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, -2);
		}
		if(UI_gold == null)
		{
			UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
			UI_gold_position = UI_gold.position;
			UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
			UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, -2);
		}
			DropPackageData packageData = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.NPCData.dropPackageId];
			chanceRemain = Random.Range(0f, 1f);
		// Uses the same weighted pick as GetDropPack; once an item wins, its pickups are spawned
		// and break ends the search, so at most one item drops per call.
		for (int i = 0; i < packageData.dropItemList.Count; i++)
			{
				if (chanceRemain < packageData.dropItemList[i].chance)
				{
				int dropCount = packageData.dropItemList[i].currency;
				
				dropCount = Mathf.Clamp(dropCount/8,1,7);
				
				for(int j = 0; j < dropCount; j++){
					//坐标计算
					dropAngle = Random.Range(0f, 2 * Mathf.PI);
					dropDistance = Random.Range(0f, radius);
					if(packageData.dropItemList[i].cashType == GameCashType.DIAMOND){
						dropItemObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Particle/prefab/ui/zuanshi");
						AudioManager.Instance.PlayTone("diaoluozuanshi");
					}
					else{
						dropItemObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Particle/prefab/ui/Gold");
						AudioManager.Instance.PlayTone("diaojinbi");
					}
					goldItem = dropItemObject.GetComponent<GoldItem>();
					goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1, -2)
					              , characterPosition + new Vector3(dropDistance * Mathf.Cos (dropAngle), dropDistance * (Mathf.Sin(dropAngle) / 2), -2)
					              , flyTime_min + dropDistance / radius * (flyTime_max - flyTime_min)
					              , packageData.dropItemList[i].cashType
					              , character.CharacterData.selfType
					              , packageData.dropItemList[i]
					              , j==0
					              );
				}
				break;
			}
			chanceRemain -= packageData.dropItemList[i].chance;
		}


		
	}
}
