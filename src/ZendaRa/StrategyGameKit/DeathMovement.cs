/*
 * Movement for dying. Init marks the state as DEAD, and the DIE animation plays. Taking control
 * announces the death through the shared event manager. DoMove is not overridden, so it returns
 * false.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class DeathMovement : Movement
    {
        public override Movement Init(Character character)
        {
            characterState = CharacterState.DEAD;
            return base.Init(character);
        }


        public override AnimationState AnimationState
        {
            get
            {
                return AnimationState.DIE;
            }
        }


        public override void GainingControl()
        {
            // Posts CHARACTER_DEAD with the character as sender and its team in the arguments.
            // Only the Player and Opponent teams post, so any other team type announces nothing.
            if (character.TeamType == TeamType.Player) {
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHARACTER_DEAD, character, new DeathEventArgs(TeamType.Player));
            }
            if (character.TeamType == TeamType.Opponent) {
                Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CHARACTER_DEAD, character, new DeathEventArgs(TeamType.Opponent));
            }

            
        }

    }

}
