/*
 * When applied, spawns a unit from the "999" character data entry one unit ahead of the goal
 * character, on the goal's team.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;


public class Buff_CallSkeleton : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        Vector3 newPos;
        // A FacingDirection of -1 places the spawn at x - 1 and any other value places it at x +
        // 1; z is set to 0.
        if(character_goal.FacingDirection == -1) {
            newPos = new Vector3(character_goal.transform.position.x - 1, character_goal.transform.position.y, 0);
        } else {
            newPos = new Vector3(character_goal.transform.position.x + 1, character_goal.transform.position.y, 0);
        }
        if (character_goal.TeamType == TeamType.Opponent) {
            // An opponent spawn gets NPC data keyed by "999" plus the two characters of the goal's
            // NPC id that start at index 3; a player spawn gets null NPC data.
            NPCData npcData = StrategyGameData.Instance.npcConfig.npcDataDictionary["999" + character_goal.NPCData.Id.Substring(3, 2)];
            CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["999"], character_goal.TeamType, new BornConfig(newPos), npcData);
        }
        if (character_goal.TeamType == TeamType.Player) {
            CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["999"], character_goal.TeamType, new BornConfig(newPos), null);
        }
    }
}
