using System;
using UnityEngine;
using ZendaRa;

/// <summary>
/// The battle scene's input controller; isSkillRelease tells whether a magic skill may be released.
/// After a skill button's press with enough energy (CombatSkillItem.currentEnergyEnough), dragging
/// shows the skill's aim preview under the pointer; releasing it off the button posts SKILL_RELEASE.
/// No skill may be released from then until the skill's animation ends (SKILL_RELEASE_END), which
/// ends the skill for the units (SKILL_END).
/// </summary>
public class SceneController : MonoBehaviour
{
    public static SceneController Instance;

    public bool isSkillRelease = true;

    private GameObject skillCollider;//技能预览碰撞盒
    private BoxCollider2D skillColliderBox;
    private CombatSkillItem pressedItem;//按下的技能按钮
    private Vector3 pressPosition;

    private void Awake()
    {
        Instance = this;
        skillCollider = new GameObject("SkillCollider");
        skillCollider.tag = "SkillCollider";
        skillCollider.transform.SetParent(transform);
        skillColliderBox = skillCollider.AddComponent<BoxCollider2D>();
        skillColliderBox.isTrigger = true;
        skillCollider.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        skillCollider.AddComponent<SkillController>();
        skillCollider.SetActive(false);
    }

    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE_END, new EventHandler(OnSkillReleaseEnd));
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.SKILL_RELEASE_END, new EventHandler(OnSkillReleaseEnd));
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void OnSkillReleaseEnd(object sender, EventArgs e)
    {
        isSkillRelease = true;
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_END, this, EventArgs.Empty);
    }

    private void Update()
    {
        if (pressedItem == null)
        {
            pressedItem = PressedSkillItem();
            if (pressedItem == null)
            {
                return;
            }
            pressPosition = Input.mousePosition;
        }
        bool dragged = Input.mousePosition != pressPosition;
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        point.z = 0;
        if (Input.GetMouseButton(0))
        {
            if (dragged)
            {
                ShowSkillCollider(point);
            }
            return;
        }
        // Released: on the field the skill goes off there; a release on the button itself cancels.
        skillCollider.SetActive(false);
        pressedItem.currentEnergyEnough = false;
        if (dragged)
        {
            isSkillRelease = false;
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_RELEASE, this, new MagicSkillEventArgs(pressedItem.GetSkillId(), point));
        }
        pressedItem = null;
    }

    private CombatSkillItem PressedSkillItem()
    {
        if (FightView.Instance == null)
        {
            return null;
        }
        foreach (CombatSkillItem item in FightView.Instance.GetComponentsInChildren<CombatSkillItem>())
        {
            if (item.currentEnergyEnough)
            {
                return item;
            }
        }
        return null;
    }

    private void ShowSkillCollider(Vector3 point)
    {
        if (!skillCollider.activeSelf)
        {
            skillCollider.GetComponent<SkillController>().attackTeamType = pressedItem.GetSkillAttackTeamType();
            skillColliderBox.offset = pressedItem.GetSkillColliderOffset();
            skillColliderBox.size = pressedItem.GetSkillColliderSize();
            skillCollider.transform.rotation = Quaternion.Euler(0, 0, pressedItem.GetSkillColliderAngle());
            skillCollider.SetActive(true);
        }
        skillCollider.transform.position = point + (Vector3)pressedItem.GetSkillOffset();
    }
}
