/*
 * Component that applies a timed effect from a causer to a goal character. Init copies the
 * BuffData, adds the component to the goal's BuffList only if it is not already there, and starts
 * a coroutine that ends the buff after the data's duration. Update fires DoBuff on the data's
 * interval. While enabled, it listens for CHARACTER_DEAD so the buff ends early when its goal
 * dies.
 */
using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class Buff : MonoBehaviour
    {
        protected float intervalTimer;
        public BuffData buffData;

        protected Character character_goal;
        protected Character character_causer;

        protected void OnEnable()
        {
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        }

        protected void OnDisable()
        {
            Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CHARACTER_DEAD, OnCharacterDead);
        }

        public virtual void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            buffData = buffInfo.BuffData;
            this.character_causer = character_causer;
            this.character_goal = character_goal;
            if (!character_goal.BuffList.Contains(this))
            {
                character_goal.BuffList.Add(this);
            }
            StartCoroutine(Remove(buffInfo.BuffData.duration));
        }

        protected void Update()
        {
            DoUpdate();
            // intervalTimer starts at 0, so DoBuff fires on the first frame, and buffData must
            // already be set. The frame that fires does not subtract: with interval 0.5 and 0.25s
            // frames, the timer goes 0.5, 0.25, 0 and fires again on the fourth frame.
            if (intervalTimer <= 0)
            {
                DoBuff();
                intervalTimer = buffData.interval;
                return;
            }
            intervalTimer -= Time.deltaTime;
        }

        protected void LateUpdate()
        {
            DoLateUpdate();
        }

        IEnumerator Remove(float duration)
        {
            yield return Yielders.GetWaitForSeconds(duration);
            OnRemove();
            character_goal.BuffList.Remove(this);
            Destroy(this);
        }


        protected virtual void DoBuff()
        {
        }

        protected virtual void DoUpdate()
        {
        }

        protected virtual void DoLateUpdate()
        {
        }
       
        protected virtual void OnRemove()
        {
        }

        /// <summary>
        /// When the goal dies, the buff leaves the list and is destroyed without calling OnRemove.
        /// </summary>
        protected virtual void OnCharacterDead(object sender, System.EventArgs e)
        {
            Character character_dead = (Character)sender;
            if (character_goal == character_dead) {
                character_goal.BuffList.Remove(this);
                Destroy(this);
            }
        }


    }
}
