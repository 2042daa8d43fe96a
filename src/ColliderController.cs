/*
 * Tints a character's meshes blue while a team-targeted skill area overlaps its colliders, tints
 * them white afterwards, and lets callers switch every child Collider2D on or off. Trigger
 * callbacks and the SKILL_END event only set the changeColor and restoreColor flags. LateUpdate
 * applies those flags each frame to every material of the MeshRenderers under the parent. Init
 * must run before ShowAllColliders or HideAllColliders, because both loop over the array it
 * caches.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class ColliderController : MonoBehaviour
{
    
    Character character;
    Collider2D[] colliderBoxArray;
    private string skillCollider = "SkillCollider";
    MeshRenderer[] meshRenderers;
    bool changeColor;
    bool restoreColor;

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_END, new System.EventHandler(OnSkillEnd));
    }
    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.SKILL_END, new System.EventHandler(OnSkillEnd));
    }
    /// <summary>
    /// Ending a skill requests white without clearing changeColor; LateUpdate writes white after
    /// blue, so white is what stays.
    /// </summary>
    private void OnSkillEnd(object sender, System.EventArgs e)
    {
        restoreColor = true;
    }
    //获取角色脚本
    public void Init(Character character)
    {
        this.character = character;
        // Collected once here, so colliders added under this object later are not toggled.
        colliderBoxArray = GetComponentsInChildren<Collider2D>();
    }

    public void ShowAllColliders()
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].enabled = true;
        }
    }

    //隐藏所有碰撞盒
    public void HideAllColliders()
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].enabled = false;
        }
    }

    private void LateUpdate()
    {
        if (changeColor)
        {
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                for (int j = 0; j < meshRenderers[i].materials.Length; j++)
                {
                    meshRenderers[i].materials[j].color = Color.blue;
                }
            }
            
        }
        // restoreColor stays set until the next trigger enter, so white is written again every
        // frame; the renderers are fetched afresh because meshRenderers is still null if no enter
        // has cached it.
        if (restoreColor)
        {
            meshRenderers = transform.parent.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < meshRenderers.Length; i++)
            {
                for (int j = 0; j < meshRenderers[i].materials.Length; j++)
                {
                    meshRenderers[i].materials[j].color = Color.white;
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collider2d)
    {

        // The tag test runs first, so GetComponent<SkillController> is reached only for skill
        // colliders; opponent-wide skills tint objects on the Enemy layer and teammate-wide skills
        // tint the Player layer.
        if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllOpponent)
        {
            if (gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                meshRenderers = gameObject.transform.parent.GetComponentsInChildren<MeshRenderer>();
                changeColor = true;
                restoreColor = false;
            }
        }
        else if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllTeammate)
        {
            if (gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                meshRenderers = gameObject.transform.parent.GetComponentsInChildren<MeshRenderer>();
                changeColor = true;
                restoreColor = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collider2d)
    {
        // Leaving an opponent-wide or teammate-wide skill collider requests white whatever this
        // object's layer is.
        if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllOpponent)
        {
            restoreColor = true;
            changeColor = false;
        }
        else if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllTeammate)
        {
            restoreColor = true;
            changeColor = false;
        }
    }

}
