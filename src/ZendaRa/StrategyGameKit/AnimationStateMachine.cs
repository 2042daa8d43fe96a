/*
 * Describes animation state changes for subscribers. AnimationEventArgs carries the new and
 * previous AnimationState and works out whether the new one loops. AnimationStateExtensions turns
 * a state into its enum name from a table built once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public class AnimationEventArgs : EventArgs
	{
		public AnimationState State { get; protected set; }
		public AnimationState PreviousState { get; protected set; }
		public bool Loop { get; protected set; }

		/// <summary>
		/// Sets State, PreviousState and Loop as UpdateAnimationEventArgs does.
		/// </summary>
		public AnimationEventArgs(AnimationState state, AnimationState previousState) : base()
		{
			UpdateAnimationEventArgs(state, previousState);
		}

		/// <summary>
		/// Can refill the same instance. Loop is true only for the listed back, fly 0–2, idle and
		/// mobile states, so states such as ATTACK0, DIE and FLY3 play once.
		/// </summary>
		public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
		{
			State = state;
			PreviousState = previousState;
			state.AsString();
			if (state == AnimationState.BACK
				|| state == AnimationState.FLY0
				|| state == AnimationState.FLY1
				|| state == AnimationState.FLY2
				|| state == AnimationState.IDLE0
				|| state == AnimationState.IDLE1
				|| state == AnimationState.IDLE2
				|| state == AnimationState.MOBILE0
				|| state == AnimationState.MOBILE1)
			{
				Loop = true;
				return;
			}

			Loop = false;
		}
	}

	public static class AnimationStateExtensions
	{
		/// <summary>
		/// Keyed by numeric value, so AsString throws KeyNotFoundException for a cast number that
		/// is not a declared member.
		/// </summary>
		private static Dictionary<int, string> animationStatesAsStrings;

		static AnimationStateExtensions()
		{
			animationStatesAsStrings = new Dictionary<int, string>();

			// Add throws if two members share one numeric value, which would make the type's
			// initialization fail.
			foreach (AnimationState state in Enum.GetValues(typeof(AnimationState)))
				animationStatesAsStrings.Add((int) state, Enum.GetName(typeof(AnimationState), state));
		}

		public static string AsString(this AnimationState state)
		{
			return animationStatesAsStrings[(int) state];
		}
	}
}
