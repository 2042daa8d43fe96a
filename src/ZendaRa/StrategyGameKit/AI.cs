using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Base of a character's AI. Character ticks it each frame: when UpdateTimer and Sense both
    /// report true, Decide gives the character's next state. The base senses nothing and keeps
    /// the current state.
    /// </summary>
    public class AI : MonoBehaviour
    {
        protected Character character;

        public virtual CharacterPart DamagePart { get; set; }

        public virtual Character CurrentTarget { get; set; }

        public bool IsWarning
        {
            get { return false; }
        }

        public bool WarningRangeHasTarget
        {
            get { return false; }
        }

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        public virtual void Reset()
        {
        }

        /// <summary>
        /// The AI thinks every frame.
        /// </summary>
        public virtual bool UpdateTimer()
        {
            return true;
        }

        public virtual bool Sense()
        {
            return false;
        }

        public virtual CharacterState Decide()
        {
            return character.State;
        }

        public virtual void Damaged(DamageInfo info)
        {
        }

        public virtual void Killed(DamageInfo info)
        {
        }

        public virtual void OnGameWin(object sender, EventArgs e)
        {
        }

        public virtual void OnGameFail(object sender, EventArgs e)
        {
        }
    }
}
