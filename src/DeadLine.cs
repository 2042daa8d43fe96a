/*
 * Watches one character each frame and, once it passes x = X while armed and not JustBorn, pools
 * it and has EnemyFactory respawn an opponent with the same data and level at X + 0.5 (28.4 with
 * the default), same y, z 0. Init arms the check; Clear or one trigger disarms it.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;
public class DeadLine : MonoBehaviour {//挡板碰到角色时，让角色创建相同的角色重新移动到挡板前边
    [Header("死亡线位置")]
    public float X = 27.9f;
    private Character character;
    private bool armed;
    private BornConfig bornConfig;
    private CharacterData characterData;
    private int level;
    public void Clear() {
        armed = false;
    }
    public void Init(Character character) {
        this.character = character;
        armed = true;
    }
    // Update is called once per frame
    void Update() {
        if (character.transform.position.x > X && armed && !character.JustBorn) {
            bornConfig = new BornConfig(new Vector3(X+0.5f, character.transform.position.y, 0));
            characterData = character.CharacterData;
            level = character.CharacterData.Level;
            ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
            EnemyFactory.Instance.CreateEnemy(bornConfig, characterData, level);
            armed = false;
        }
    }
}
