/*
 * Returns its character to the object pool when a wall hit matches its team: a Left wall removes
 * opponents, a Right wall removes players, and any other pairing leaves it alone. Init must supply
 * the character first.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;
public class DeadWallTrigger : MonoBehaviour {
    private Character character;
    public void Init(Character character) {
        this.character = character;
    }
    public void Trigger(Direction wallDirection) {
        switch (wallDirection) {
            case Direction.Left:
                if (character.TeamType == TeamType.Opponent) {
                    ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
                }
                break;
            case Direction.Right:
                if (character.TeamType == TeamType.Player) {
                    ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
                }
                break;
        }
    }

}
