/*
 * Spawns opponent units through the static Instance set in Awake. CreateEnemy starts a coroutine
 * on this component that waits the seconds in global config entry "113", then builds the unit from
 * the character table and an NPC entry keyed by id and level.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using ZendaRa;


public class EnemyFactory : MonoBehaviour {
    public static EnemyFactory Instance;
    private float BornSpacingTime = 0f;
    void Awake() {
        Instance = this;
    }
    public void CreateEnemy(BornConfig bornConfig, CharacterData characterData, int level) {
        StartCoroutine(Create(bornConfig, characterData, level));
    }
    IEnumerator Create(BornConfig bornConfig, CharacterData characterData,int level) {
        yield return Yielders.GetWaitForSeconds(StrategyGameData.Instance.globalDataConfig.globalDataDictionary["113"].value);
        string levelSuffix="";
        // The suffix is level + 1 padded to two digits: level 3 gives "04", level 9 gives "10".
        if(level<9){
            levelSuffix="0"+(level+1);
        }else{
            levelSuffix=""+(level+1);
        }
        // Only the character table is checked; a missing NPC key makes the indexer throw
        // KeyNotFoundException.
        if (StrategyGameData.Instance.characterDataConfig.characterDataDictionary.ContainsKey(characterData.Id)){
        	CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[characterData.Id], TeamType.Opponent, bornConfig,StrategyGameData.Instance.npcConfig.npcDataDictionary[characterData.Id+levelSuffix]);
        }
    }
}
