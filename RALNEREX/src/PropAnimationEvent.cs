/*
 * Relays animation events to an animator returned by the GetAnimator callback, playing the state
 * the event's string names.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class PropAnimationEvent : MonoBehaviour
{
	[HideInInspector]
	public Animator animator;

	public Func<Animator> GetAnimator;

	private void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void RaiseEvent(AnimationEvent eve)
	{
		if (GetAnimator == null)
		{
			return;
		}
		Animator animator = GetAnimator();
		if (animator == null)
		{
			return;
		}
		if (animator.gameObject.activeInHierarchy)
		{
			// Plays on layer index 3, and only while the target's object is active in the
			// hierarchy.
			animator.Play(eve.stringParameter, 3);
		}
	}
}
