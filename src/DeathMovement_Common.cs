/*
 * Runs a character's death when this movement gains control. It hides the health bar, the shadow,
 * the crazy-point child and the endless-mode reward effects, calls OnDead and plays a death tone.
 * It then starts the effect and recycling that match deathType, retags the body colliders and
 * pauses the camera if the leader died. The other overrides defer to DeathMovement.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class DeathMovement_Common : DeathMovement
{
    Transform bloodBar;
    Transform bloodText;

    public override AnimationState AnimationState
    {
        get
        {
            return base.AnimationState;
        }
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override Movement Init(Character character)
    {
        // Find returns null for a missing child; GainingControl checks bloodBar for null before
        // using it.
        bloodBar = transform.Find("Canvas/blooddown");
        bloodText = transform.Find("Canvas/BloodText");
        return base.Init(character);
    }

    public override void GainingControl()
    {
        base.GainingControl();
        if (bloodBar != null)
        {
            bloodBar.gameObject.SetActive(false);
        }
        if (character.Shadow  != null)
        {
            character.Shadow.enabled = false;
        }
        // Only the first child under CrazyPoint is hidden.
        if (character.CrazyPoint.childCount > 0)
        {
            character.CrazyPoint.GetChild(0).gameObject.SetActive(false);
        }
        if (StrategyGameData.Instance.currentGameMode == GameMode.Endless)
        {
            if (character.GoldAnim != null &&
                character.GoldAnim.activeSelf)
            {
                character.GoldAnim.SetActive(false);
            }
            if (character.DiamondAnim != null && 
                character.DiamondAnim.activeSelf)
            {
                character.DiamondAnim.SetActive(false);
            }
        }
        character.OnDead();

        // Players and bases take deathTone from their own CharacterData; any other character takes
        // it from the config entry named by NPCData.characterId.
        if (character.TeamType == TeamType.Player)
        {
            ZendaRa.AudioManager.Instance.PlayTone(character.CharacterData.deathTone);
        }
        else if (character.IsBase)
        {
            ZendaRa.AudioManager.Instance.PlayTone(character.CharacterData.deathTone);
        }
        else
        {
            ZendaRa.AudioManager.Instance.PlayTone(StrategyGameData.Instance.characterDataConfig.characterDataDictionary[character.NPCData.characterId].deathTone);
        }

        switch (character.CharacterData.deathType)
        {
            case DeathType.ParticleAndAnimation:
                GameObject deathEffect = ParticleManager.Instance.PlayEffect(character.CharacterData.DeathAction, character.AimPoint);
                // Only effects that carry a DeathPartcileSelector receive the dead character's
                // team type.
                if (deathEffect.GetComponent<DeathPartcileSelector>() != null)
                {
                    deathEffect.GetComponent<DeathPartcileSelector>().SetTeamType(character.TeamType);
                }

                character.ColliderController.HideAllColliders();
                // Both animated death types hide all colliders and start the bridge's
                // RecycleAfterDeathAnimationComplete coroutine on this component; RagDoll only
                // logs an error.
                StartCoroutine(animationBridge.RecycleAfterDeathAnimationComplete());
                break;
            case DeathType.PureAnimation:
                character.ColliderController.HideAllColliders();
                StartCoroutine(animationBridge.RecycleAfterDeathAnimationComplete());
                break;
            case DeathType.RagDoll:
                Debug.LogError("Ragdoll?");
                break;
        }
        // Active child colliders tagged "Body" become "Body_NoUse", so lookups by the "Body" tag
        // stop matching this character.
        Collider2D[] collider2Ds = transform.GetComponentsInChildren<Collider2D>();
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            if (collider2Ds[i].tag.Equals("Body"))
            {
                collider2Ds[i].tag = "Body_NoUse";
            }
        }
        if (character.IsLeaderPlayer)//死亡的是leader
        {
            CameraMove.Instance.PauseMove();
        }
    }

    public override bool LosingControl()
    {
        return base.LosingControl();
    }

    public override bool DoMove()
    {
        return base.DoMove();
    }

}
