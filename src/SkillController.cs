using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// On a skill's area collider (tag "SkillCollider"): which teams the skill affects.
/// </summary>
public class SkillController : MonoBehaviour
{
    public AttackTeamType attackTeamType;
}
