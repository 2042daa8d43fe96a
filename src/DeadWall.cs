using UnityEngine;
using ZendaRa;
/// <summary>
/// A wall at one end of the field: a unit whose collider reaches it is handed to its
/// DeadWallTrigger with the wall's side.
/// </summary>
public class DeadWall : MonoBehaviour {
    public Direction direction;
    void OnTriggerEnter2D(Collider2D collider) {
        DeadWallTrigger deadWallTrigger = collider.GetComponentInParent<DeadWallTrigger>();
        if (deadWallTrigger != null) {
            deadWallTrigger.Trigger(direction);
        }
    }
}
