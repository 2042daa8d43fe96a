/*
 * Drives a character's Spine skeletons from its animation state changes. Start finds the Character
 * on this object or a parent, subscribes to its state-change event, collects child skeletons and
 * registers itself on the character. Each state change sets speed, looping and animation name on
 * every skeleton. For attack, FLY3 and DIE states, it starts a coroutine that later ends the
 * attack, ends the blast-up or returns the body to the pool. Pause and stutter effects work
 * through each skeleton's time scale.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;
using ZendaRa.effect;

namespace ZendaRa.StrategyGameKit
{
	public class AnimationBridge : MonoBehaviour
	{
		/// <summary>
		/// Filled in Start only while still null. The loops below index it, and the attack, fly and
		/// death handlers read track 0 of element 0, so it must hold at least one skeleton by then.
		/// </summary>
		protected SkeletonAnimation[] skeletonAnimation;
		protected Character character;
		/// <summary>
		/// Once Pause sets this, later state changes and stutter steps keep time scale 0 until
		/// UnPause.
		/// </summary>
		protected bool isPause;

		public SkeletonAnimation[] SkeletonAnimation => skeletonAnimation;

		public void AnimationStuck(int stuckCount)
		{
			StartCoroutine(Stuck(stuckCount));
		}

		/// <summary>
		/// Stutters one skeleton at a time: each runs at 0.1 speed for 0.06 s, then at full speed
		/// for 0.02 s. For example, count 2 with 3 skeletons runs 6 such steps, about 0.48 s.
		/// </summary>
		private IEnumerator Stuck(int count)
		{
			var i = 0;
			while (i < count)
			{
				for (var j = 0; j < skeletonAnimation.Length; j++)
				{
					// A paused bridge stays paused.
					skeletonAnimation[j].timeScale = isPause ? 0f : 0.1f;
					yield return Yielders.GetWaitForSeconds(0.06f);
					skeletonAnimation[j].timeScale = isPause ? 0f : 1.0f;
					yield return Yielders.GetWaitForSeconds(0.02f);
				}

				i++;
			}
		}

		public void Pause()
		{
			isPause = true;
			for (var i = 0; i < skeletonAnimation.Length; i++)
			{
				skeletonAnimation[i].timeScale = 0;
			}
		}

		/// <summary>
		/// Cancels any pending attack-end, blast-up-end or death wait started below. A
		/// RecycleCadaver already scheduled with Invoke is not a coroutine, so it still runs.
		/// </summary>
		public void StopAllCoroutine()
		{
			StopAllCoroutines();
		}

		public void UnPause()
		{
			isPause = false;
			for (var i = 0; i < skeletonAnimation.Length; i++)
			{
				skeletonAnimation[i].timeScale = 1;
			}
		}

		/// <summary>
		/// A Character must exist on this object or a parent, because it is used without a null
		/// check below.
		/// </summary>
		private void Start()
		{
			character = GetComponent<Character>();
			if (character == null)
			{
				character = GetComponentInParent<Character>();
			}

			character.ChangeAnimationState += AnimationStateChanged;
			if (skeletonAnimation == null)
			{
				skeletonAnimation = GetComponentsInChildren<SkeletonAnimation>();
			}

			character.AnimationBridge = this;
			isPause = false;
		}


		private void OnDestroy()
		{
			if (character != null)
				character.ChangeAnimationState -= AnimationStateChanged;
		}

		/// <summary>
		/// Applies the new state to every skeleton. Attacks and FLY3 then wait for the length of
		/// the animation just set on track 0 of the first skeleton before finishing the attack or
		/// blast-up. DIE waits for that track entry to complete.
		/// </summary>
		protected void AnimationStateChanged(object sender, AnimationEventArgs args)
		{
			var stateName = args.State.ToString();
			var state = args.State;

			for (var i = 0; i < skeletonAnimation.Length; i++)
			{
				if (isPause)
					skeletonAnimation[i].timeScale = 0f;
				else
					skeletonAnimation[i].timeScale = 1f;
				skeletonAnimation[i].loop = args.Loop;
				skeletonAnimation[i].AnimationName = stateName;
			}

			switch (state)
			{
				case AnimationState.ATTACK0:
					StartCoroutine(CountAnimationStop(skeletonAnimation[0].state.GetCurrent(0).animation.duration));
					break;
				case AnimationState.ATTACK1:
					StartCoroutine(CountAnimationStop(skeletonAnimation[0].state.GetCurrent(0).animation.duration));
					break;
				case AnimationState.DIE:
					StartCoroutine(RecycleAfterDeathAnimationComplete());
					break;
				case AnimationState.FLY3:
					StartCoroutine(WaitBlastUpOver(skeletonAnimation[0].state.GetCurrent(0).animation.duration));
					break;
			}
		}

		private IEnumerator WaitBlastUpOver(float time)
		{
			yield return Yielders.GetWaitForSeconds(time);
			character.BlastUpMovement.forceControl = false;
			character.FinishBlastUp();
		}

		private IEnumerator CountAnimationStop(float time)
		{
			yield return Yielders.GetWaitForSeconds(time);
			if (character.IsLeaderPlayer)
			{
				Debug.Log("player普攻动作结束");
			}

			character.Attacks.FinishAttack();
		}

		public IEnumerator RecycleAfterDeathAnimationComplete()
		{
			yield return new WaitForSpineAnimationComplete(skeletonAnimation[0].state.GetCurrent(0));
			// Keeps the body in the scene for 4 more seconds before pooling. Invoke finds the
			// method by its name string, so renaming RecycleCadaver needs this string changed too.
			Invoke("RecycleCadaver", 4f);
		}

		public void RecycleCadaver()
		{
			if (!character.isPooled)
				ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
		}
	}
}
