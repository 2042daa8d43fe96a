/*
 * Forwards skill-release events to the player's attack component. While enabled it listens for
 * SKILL_RELEASE and passes each event's position and skill id to Attacks_Player.PrepareAttackData.
 * Both components are looked up on the same GameObject in Start.
 */
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class PlayerSkillController : MonoBehaviour
{
    
    private ZendaRa.StrategyGameKit.Character character;
    private Attacks_Player attacks;


    private void Start()
    {
        
        character = GetComponent<ZendaRa.StrategyGameKit.Character>();
        attacks = GetComponent<Attacks_Player>();
    }


    private void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE, new System.EventHandler(OnSkillRelease));
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.SKILL_RELEASE, new System.EventHandler(OnSkillRelease));
    }

    void OnSkillRelease(object sender, System.EventArgs e)
    {
        // The cast throws InvalidCastException if a SKILL_RELEASE event carries any other
        // EventArgs type.
        MagicSkillEventArgs args = (MagicSkillEventArgs)e;
        attacks.PrepareAttackData(args.skillPosition, args.skillId);
    }
}
