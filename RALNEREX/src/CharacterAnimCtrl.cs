/*
 * Drives a character's Animator from the state of its BaseController and Character, re-evaluated
 * once per frame in LateUpdate. Start subscribes handlers to the character's status events (death,
 * revive, skills, sheathing, stun, knockback, airborne, win, injury, push-back), and these
 * handlers set animator parameters and triggers directly. LateUpdate then runs a chain of early
 * returns so that only one of the skill, casting, attack or movement paths drives the animator in
 * a given frame. Per-weapon clip names and attack action tables come from SGConfigManager through
 * InitAnimByCurrentWeapon. Animation events (Hit, Shoot, FootL/FootR, EmitTrail,
 * OnEventFinishChain) feed back into combat, and the replay callbacks write and read animator data
 * in one fixed order.
 */
using UnityEngine;
using System.Collections;
using System;
using PigeonCoopToolkit.Effects.Trails;
using UltimateReplay;

[RequireComponent(typeof(Animation))]
public class CharacterAnimCtrl : MonoBehaviour
{	
	/// <summary>
	/// Idle state name for the current weapon, loaded by InitAnimByCurrentWeapon; it is set to null
	/// when the config returns an empty name, and ForceIdle checks for that.
	/// </summary>
	[HideInInspector]
	public string idleClip;

	[HideInInspector]
	public MoveAnimCollection moveAnimations;
	[HideInInspector]
	public AttackAnimCollection attackAnimations;

	[HideInInspector]
	public string stunAnim;

	public Animator animator;
    AnimatorStateHelper[] stateBehaviours = new AnimatorStateHelper[0];

    BaseController controller;
	NormalHitFxCtrl hitFx;

	/// <summary>
	/// Index into attackAnimations.Actions of the attack last started; -1 while casting or after
	/// ForceIdle.
	/// </summary>
	[HideInInspector]
	public int currAnimIdx = -1;
	/// <summary>
	/// In transformer mode this alternates between 10 and 11. Starting at 10, the first attack
	/// increments it to 11, the next to 12, which wraps to 10, so Action goes 11, 10, 11 and so on.
	/// </summary>
	[HideInInspector]
	public int currAnimTransformerIdx = 10;
	float moveSpeed;
	/// <summary>
	/// Once set, it stays set, so only the first attack in this component's lifetime is forced to
	/// index 0 with attackCount reset.
	/// </summary>
	bool triggerAttackFirstTime = false;
	/// <summary>
	/// True once an attack sequence has been started. Movement, casting and ForceStopAttack clear
	/// it, so the next attacking frame triggers a fresh attack at once instead of waiting for
	/// IsEndAttackAnim.
	/// </summary>
	bool triggerAttack = false;
	/// <summary>
	/// Keeps UpdateMovementAnim from restarting the cross-fade into the move clip on every frame
	/// while the fade is still running; it is cleared when speed drops to zero.
	/// </summary>
	bool triggerMoving = false;
	/// <summary>
	/// Makes the cast restart in LateUpdate happen once per cast rather than every frame.
	/// </summary>
	bool triggerCastingSkill = false;
	/// <summary>
	/// Set right after a follow-up attack is triggered from idle. It makes UpdateAttackAnim wait
	/// until the layer-0 clip has left Idle, so IsEndAttackAnim does not see the old idle clip and
	/// trigger a second attack at once.
	/// </summary>
	bool changingIdleToAttack;
	public bool usingIdleAlert = false;
	/// <summary>
	/// Only IdleAlert sets this, and nothing here sets it back to false, so after the first
	/// idle-alert cycle LateUpdate returns early from then on.
	/// </summary>
	bool isIdleAlert = false;

	[HideInInspector]
	public bool isStopUpdateAnim = false;
	/// <summary>
	/// Set by the Hit animation event. PlayNextAttackAnim advances attackCount only when this is
	/// true, so an attack that ends without a Hit repeats the same action index.
	/// </summary>
	bool isAttackMoveEnd = true;
	[HideInInspector]
	public bool isLastAttackInChain = false;

	int animIdxInterrupted = -1;
	AnimatorStateInfo stateInfoInterrupted;

	bool _onPerformSkill;
	/// <summary>
	/// Every assignment, true or false, also clears the Aiming bool, so both entering and leaving a
	/// skill drop the aim pose.
	/// </summary>
	bool onPerformSkill
	{
		get { return _onPerformSkill; }
		set
		{
			_onPerformSkill = value;
			if (animator)
			{
				animator.SetBool("Aiming", false);
			}
		}
	}
	bool onEndCasting = false;
	HitInfo hitInfo;

	public bool IsPerformSkillAnim
	{
		get
		{
			return onPerformSkill;
		}
		set
		{
			onPerformSkill = value;
		}
	}
	public bool OnEndCasting
	{
		get
		{
			return onEndCasting;
		}
	}

	/// <summary>
	/// Value is boxed. TryResumeAnimation unboxes it by ParamType, so it must hold exactly a bool,
	/// float or int to match, or the cast throws InvalidCastException. Trigger entries ignore
	/// Value.
	/// </summary>
	public struct ParameterSnapshot
	{
		public AnimatorControllerParameterType ParamType;
		public int ParamNameHash;
		public object Value;

		public ParameterSnapshot(AnimatorControllerParameterType paramType, int paramNameHash, object value)
		{
			ParamType = paramType;
			ParamNameHash = paramNameHash;
			Value = value;
		}
	}

	/// <summary>
	/// When set, it fully replaces the built-in idle/run logic in UpdateMovementAnim.
	/// </summary>
	public Action InjectCustomMoveMethod;
	float lastTimeStartPlayAnim;

	/// <summary>
	/// With a weapon equipped, the speed scale comes from ADSharedUtils for that weapon type, which
	/// reads currWeapon, so currWeapon must be set. Unarmed characters get 80% of the attack speed,
	/// for example 1.5 gives 1.2.
	/// </summary>
	public void SetAtkSpeedAnim(float _speed)
	{
		if (controller.Character.weaponType != WeaponType.None)
		{
			animator.speed = ADSharedUtils.AtkSpeedToScaleAnim(_speed, controller.Character.currWeapon.weaponType);
		}
		else
		{
			animator.speed = _speed * 0.8f;
		}
	}

	/// <summary>
	/// Both components are looked up on this GameObject, and Start and every handler depend on
	/// controller being found here.
	/// </summary>
	public void Awake()
	{
		hitFx = GetComponent<NormalHitFxCtrl>();
		controller = GetComponent<BaseController>();
	}

	public void Start()
	{
		controller.Character.OnDied += OnDeath;
		controller.Character.OnRevive += OnRevived;
        controller.Character.OnAboutUseSkill += OnAboutUseSkill;
        controller.Character.OnDoneUseSkill += OnDoneUseSkill;
        controller.Character.OnInterruptedSkill += OnInterruptedSkill;

		controller.Character.OnSheathBack += OnSheathBack;
		controller.Character.OnUnsheathBack += OnUnsheathBack;
		controller.Character.OnStunned += OnStunned;
		controller.Character.OnKnockback += OnKnockback;
		controller.Character.OnAirBorne += OnAirborne;
		controller.Character.OnRoot += OnRoot;
		controller.Character.OnPetrify += OnPetrify;
		controller.Character.OnWin += OnWin;
		controller.Character.OnReadyPhase += OnReadyPhase;
		controller.Character.OnInjured += OnInjured;
		controller.Character.OnPushBack += OnPushBack;

		// Loads the clips without the unsheath sequence.
		InitAnimByCurrentWeapon(false);
	}

	/// <summary>
	/// Runs on every enable. With usingIdleAlert it sets the Weapon parameter, plays the idle clip
	/// and starts the random idle loop.
	/// </summary>
	private void OnEnable()
	{
		if (usingIdleAlert)
		{
			if (animator != null)
			{
				SetWeaponAnim();
				animator.Play(idleClip);
			}
			StartCoroutine(IdleAlert(2f));
		}
	}
	/// <summary>
	/// If the object is disabled while IsUnsheathBack is still true, the attached weapons are
	/// switched back on, so they are not left hidden by the first step of UnsheathBack.
	/// </summary>
	private void OnDisable()
	{
		if (controller.Character.IsUnsheathBack)
		{
			if (controller.Character.currWeapon != null)
			{
				for (int i = 0; i < controller.Character.listWeaponAttached.Count; i++)
				{
					controller.Character.listWeaponAttached[i].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Clears the attack and cast flags so the next LateUpdate starts from a neutral state. Unity
	/// also calls a method with this name in the editor when the component is reset.
	/// </summary>
	public void Reset()
	{
		triggerAttack = false;
		triggerCastingSkill = false;
		changingIdleToAttack = false;
		onPerformSkill = false;
	}

	/// <summary>
	/// Maps weaponType to the Animator's Weapon integer. None and Fist share 0, Rifle and Staff use
	/// fixed values, and all other types use the enum's numeric value.
	/// </summary>
	void SetWeaponAnim()
	{
		switch (controller.Character.weaponType)
		{
			case WeaponType.None:
			case WeaponType.Fist:
				animator.SetInteger("Weapon", 0);
				break;
			case WeaponType.Rifle:
				animator.SetInteger("Weapon", 18);
				break;
			case WeaponType.Staff:
				animator.SetInteger("Weapon", 21);
				break;
			default:
				animator.SetInteger("Weapon", (int)controller.Character.weaponType);
				break;
		}
	}

	/// <summary>
	/// A weaponType of None is looked up as Fist. IK hands are turned off here and come back on
	/// only later, through UnsheathBack, attack, movement or the force methods.
	/// </summary>
	public void InitAnimByCurrentWeapon(bool isAnimUnsheathBack = false)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		SetWeaponAnim();
		var weaponType = controller.Character.weaponType;
		if (weaponType == WeaponType.None)
		{
			weaponType = WeaponType.Fist;
		}
		idleClip = SGConfigManager.configWeaponAnim.GetIdleAnimByType(weaponType);
		if (string.IsNullOrEmpty(idleClip))
		{
			idleClip = null;
		}

		if (idleClip != null)
		{
			animator.Play(idleClip);
		}

		attackAnimations = SGConfigManager.configWeaponAnim.GetAttackAnimByType(weaponType);

		string moveAnim = SGConfigManager.configWeaponAnim.GetMoveAnimByType(weaponType);
		// A new collection is built on each call and holds only the move clip name.
		moveAnimations = new MoveAnimCollection();
		moveAnimations.clipName = moveAnim;

		stunAnim = SGConfigManager.configWeaponAnim.GetStunAnimByType(weaponType);

		if (isAnimUnsheathBack)
		{
			StartCoroutine(UnsheathBack());
			
		}
	}

	/// <summary>
	/// Hides the attached weapons for 0.3 s, then shows them, and keeps IsUnsheathBack true for 1 s
	/// in total. LateUpdate returns early during that second, so the unsheath animation plays
	/// uninterrupted before IK hands are restored.
	/// </summary>
	IEnumerator UnsheathBack()
	{
		if (controller.Character.currWeapon != null)
		{
			for (int i = 0; i < controller.Character.listWeaponAttached.Count; i++)
			{
				controller.Character.listWeaponAttached[i].SetActive(false);
			}
		}
		controller.Character.IsUnsheathBack = true;
		yield return new WaitForSeconds(0.3f);
		if (controller.Character.currWeapon != null)
		{
			for (int i = 0; i < controller.Character.listWeaponAttached.Count; i++)
			{
				controller.Character.listWeaponAttached[i].SetActive(true);
			}
		}
		yield return new WaitForSeconds(0.7f);
		controller.Character.IsUnsheathBack = false;
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands)
		{
			controller.IkHands.enabled = true;
		}
	}

    /// <summary>
    /// Every 6 s this picks a random idle action. It waits 2 s after the action, and also 1 s
    /// between attacks in the attack case. When the animator object is inactive, it skips straight
    /// to the next 6 s wait.
    /// </summary>
    IEnumerator IdleAlert(float time)
    {
		int nextAnim = 0;
		int attackCount = 0;
		var waitEndAnim = new WaitForSeconds(2f);
		var waitBeetweenAttack = new WaitForSeconds(1f);
		var waitNext = new WaitForSeconds(6f);
        while (true)
		{
			yield return waitNext;
			// The integer Random.Range excludes its upper bound, so this gives 0 to 3, and default
			// shares case 0.
			nextAnim = UnityEngine.Random.Range(0, 4);
			isIdleAlert = true;
			if (animator.gameObject.activeInHierarchy)
			{
				switch (nextAnim)
				{
					case 0:
					default:
						//Idle
						if (animator.GetCurrentAnimatorClipInfo(0).Length == 0 || animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Idle"))
						{
							animator.SetTrigger("IdleTrigger");
							animator.SetInteger("Action", 1);
						}
						break;
					case 1:
						//Attack
						attackCount = UnityEngine.Random.Range(1, 4);
						while(attackCount > 0)
						{
							animator.SetTrigger("AttackTrigger");
							// Picks a random attack action. Actions must hold at least one entry,
							// or the indexing throws.
							currAnimIdx = UnityEngine.Random.Range(0, attackAnimations.Actions.Length);
							animator.SetInteger("Action", attackAnimations.Actions[currAnimIdx]);
							attackCount--;
							yield return waitBeetweenAttack;
						}
						break;
					case 2:
						//Taunt
						animator.SetTrigger("ActionTrigger");
						animator.SetInteger("Action", 9);
						break;
					case 3:
						animator.SetTrigger("AttackTrigger");
						animator.SetTrigger("SpecialAttackTrigger");
						break;
				}
				yield return waitEndAnim;
			}
		}
    }

	/// <summary>
	/// Running in LateUpdate means the controller's flags for this frame are already up to date.
	/// The guards run in a fixed order: match over, game not started or idle alert,
	/// death/revive/injury/push-back, sheathing, crowd control, deafening blast, inactive animator.
	/// Only after them do the skill, cast and attack/movement paths run.
	/// </summary>
	public void LateUpdate()
	{
		if (ManualSingletonMono<GameController>.Instance.HaveResultMatch())
		{
			return;
		}

		if (!ManualSingletonMono<GameController>.Instance.startedGame || isIdleAlert || isStopUpdateAnim)
		{
			return;
		}
		if (controller.Character.IsDied || controller.Character.IsRevive || controller.Character.IsInjured || controller.Character.IsPushBack)
		{
			return;
		}
		if (controller.Character.IsSheathBack || controller.Character.IsUnsheathBack)
		{
			return;
		}
		if (controller.Character.IsStunned || controller.Character.IsKnockback || controller.Character.IsAirborne)
		{
			return;
		}
		if (controller.IsDeafensingBlast)
		{
			return;
		}
		if (!animator.gameObject.activeSelf)
		{
			return;
		}

		// While a skill animation holds, speed, aiming, IK and root motion are neutralised. A
		// skill with a duration holds until the controller stops performing. A skill without one
		// holds until layer 0 is back on an Idle clip. A null skill releases the hold at once.
		if (onPerformSkill)
		{
			animator.speed = 1f;
			animator.SetBool("Aiming", false);
			if (controller.IkHands != null)
			{
				controller.IkHands.enabled = false;
			}
			animator.applyRootMotion = false;
			if (controller.currSkill != null && controller.currSkill.skillDuration > 0f)
			{
				if (controller.IsPerforming)
				{
					return;
				}
				else
				{
					onPerformSkill = false;
				}

			}
			else
			{
				if (controller.currSkill == null)
				{
					onPerformSkill = false;
					return;
				}
				else
				{
					// Reads element 0 without a length check, so layer 0 must have a clip playing
					// here.
					if (!animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Idle"))
					{
						return;
					}
					else
					{
						onPerformSkill = false;
					}
				}
			}
		}

		// Casting clears all attack state each frame so that attacking resumes from scratch
		// afterwards.
		if (controller.IsCasting)
		{
			animator.speed = 1f;
			animator.SetBool("Aiming", false);
			if (controller.IkHands != null)
			{
				controller.IkHands.enabled = false;
			}
			animator.applyRootMotion = false;
			currAnimIdx = -1;
			changingIdleToAttack = false;
			triggerAttack = false;
			// Restarts the cast once: only when layer 0 is not already on a Cast clip and the flag
			// is not yet set. Weapon -1 is set only if layer 1 has a clip. Play with a state hash
			// of 0 restarts the current layer-0 state at time 0.
			if (animator.GetCurrentAnimatorClipInfo(0).Length > 0 && !animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Cast") && !triggerCastingSkill)
			{
				if (animator.GetCurrentAnimatorClipInfo(1).Length > 0)
				{
					animator.SetInteger("Weapon", -1);
				}
				animator.SetBool("Moving", false);
				animator.ResetTrigger("CastEndTrigger");
				triggerCastingSkill = true;
				animator.Play(0, 0, 0f);
				
			}
			return;
		}
		// After casting, the flag is cleared so the next cast restarts again. While a Cast clip
		// still plays, CastEndTrigger is fired every frame and OnEndCasting reports true.
		triggerCastingSkill = false;
		if (animator.GetCurrentAnimatorClipInfo(0).Length > 0)
		{
			if (animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Cast"))
			{
				animator.SetTrigger("CastEndTrigger");
				onEndCasting = true;
			}
			else
			{
				onEndCasting = false;
			}
		}

		if (controller.IsAttacking)
		{
			UpdateAttackAnim();
		}
		else
		{
			changingIdleToAttack = false;
			animator.speed = 1f;
			UpdateMovementAnim();
		}
	}

	/// <summary>
	/// Turns toward the target and triggers the first attack immediately. Later attacks wait until
	/// the attack clip returns to an idle clip, with changingIdleToAttack covering the frames
	/// before the new attack clip has started.
	/// </summary>
	void UpdateAttackAnim()
	{
		if (controller.IsTransformer)
		{
			if (controller.IkHands != null)
			{
				controller.IkHands.enabled = false;
			}
		}
		else if (controller.IkHands != null && controller.IkHands.isUsingIKHands)
		{
			controller.IkHands.enabled = true;
		}
		SetAtkSpeedAnim(controller.Character.totalAttr.atkSpeed);
		animator.SetBool("Moving", false);
		animator.SetFloat("Velocity Z", 0f);

		if (controller.targetedCharacter != null) {
			Transform tran = controller.targetedCharacter.transform;
			Vector3 dir = tran.position - transform.position;
			var step = 0.1f;
			// RotateTowards limits the turn to 0.1 rad (about 5.7°) per frame, and the magnitude
			// change of 0 keeps the direction unit length.
			Vector3 newDir = Vector3.RotateTowards(transform.forward, dir, step, 0.0f);
			transform.rotation = Quaternion.LookRotation(newDir);
		}

		if (!triggerAttack)
		{
			PlayNextAttackAnim();
			triggerAttack = true;
		}
		else if (animator != null && attackAnimations.Actions.Length > 0)
		{
			if (changingIdleToAttack)
			{
				if (animator.GetCurrentAnimatorClipInfo(0).Length > 0 && !animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Idle"))
				{
					changingIdleToAttack = false;
				}
				else
				{
					return;
				}
			}
			if (IsEndAttackAnim())
            {
                PlayNextAttackAnim();
				changingIdleToAttack = true;
            }
        }
	}

	int attackCount = 0;
	float idxChainFinishCount = 0;
	float idxChain = 0;
	/// <summary>
	/// Worked example with three actions. The first call raises attackCount to 1, but the
	/// first-time branch resets it to 0, giving index 0. After each Hit, the count goes 1, 2, 3, so
	/// the index goes 1, 2, 0. A Hit flagged as last in the chain resets the count to 0.
	/// </summary>
	void PlayNextAttackAnim()
	{
		if (isAttackMoveEnd)
		{
			if (isLastAttackInChain)
			{
				attackCount = 0;
			}
			else
			{
				attackCount++;
			}
			isAttackMoveEnd = false;
		}

		if (!triggerAttackFirstTime)
		{
			triggerAttackFirstTime = true;
			currAnimIdx = 0;
			attackCount = 0;
		}
		else
		{
			currAnimIdx = attackCount % attackAnimations.Actions.Length;
		}

		// Rolls this attack's damage into hitInfo before the branch, so the crit choice matches
		// the damage that Hit and Shoot apply later.
		AttackSfxEff();

		// When there is no target, AttackSfxEff returns early and hitInfo keeps its previous
		// value, so the last roll decides this branch.
		if (hitInfo == null || !hitInfo.isCritDmg)
		{
			if (controller.IsTransformer)
			{
				currAnimTransformerIdx++;
				if (currAnimTransformerIdx > 11)
				{
					currAnimTransformerIdx = 10;
				}
				if (controller.IsNormalPunch && (controller.Character.weaponType == WeaponType.Fist || controller.Character.weaponType == WeaponType.None))
				{
					animator.SetInteger("Action", controller.normalPunchActionTrigger);
				}
				else
				{
					animator.SetInteger("Action", currAnimTransformerIdx);
				}
				animator.SetInteger("Weapon", 0);
				animator.SetInteger("Jumping", 0);
				animator.SetInteger("LeftWeapon", 0);
			}
			else
			{
				if (controller.IsNormalPunch && (controller.Character.weaponType == WeaponType.Fist || controller.Character.weaponType == WeaponType.None))
				{
					animator.SetInteger("Action", controller.normalPunchActionTrigger);
				}
				else
				{
					animator.SetInteger("Action", attackAnimations.Actions[currAnimIdx]);
				}
				animator.SetInteger("Weapon", attackAnimations.Weapon);
				animator.SetInteger("Jumping", attackAnimations.Jumping);
				animator.SetInteger("LeftWeapon", attackAnimations.LeftWeapon);
				animator.SetBool("Aiming", attackAnimations.Aiming == 1 ? true : false);
			}
		}
		else
		{
			if (controller.IsNormalPunch && (controller.Character.weaponType == WeaponType.Fist || controller.Character.weaponType == WeaponType.None))
			{
				animator.SetInteger("Action", controller.normalPunchActionTrigger);
			}
			else
			{
				animator.SetInteger("Action", -1);
			}
			animator.SetInteger("Weapon", attackAnimations.Weapon);
			animator.SetInteger("Jumping", attackAnimations.Jumping);
			animator.SetInteger("LeftWeapon", attackAnimations.LeftWeapon);
			animator.SetBool("Aiming", attackAnimations.Aiming == 1 ? true : false);
			animator.SetTrigger("SpecialAttackTrigger");
		}
		animator.SetTrigger("AttackTrigger");
	}

	void OnStateExit(AnimatorStateData data)
	{
	}
	void OnStateEnter(AnimatorStateData data)
	{
	}

	/// <summary>
	/// The damage roll is made at the start of the animation and kept in hitInfo for the Hit and
	/// Shoot events. The crit effect is parented to the right hand and destroyed after 2 s. The
	/// fervor effect is parented to both hands and destroyed after 1 s. targetCtrl is read once
	/// TargetObj is non-null.
	/// </summary>
	void AttackSfxEff()
	{
		if (controller.TargetObj == null)
		{
			return;
		}
		hitInfo = GameController.GetDamageCharacters(controller.Character, controller.targetCtrl.Character);
		if (hitInfo.isCritDmg)
		{
			GameObject coupDeGraceFx = Instantiate(controller.coupDeGraceCastFx);
			coupDeGraceFx.transform.SetParent(controller.Character.Model.rightHandTrans);
			coupDeGraceFx.transform.localPosition = Vector3.zero;
			coupDeGraceFx.transform.localRotation = Quaternion.identity;
			coupDeGraceFx.SetActive(true);
			Destroy(coupDeGraceFx, 2f);
		}
		controller.SfxCtrl.WeaponAttack(controller.Character.weaponType);
		if (controller.IsFervor)
		{

			GameObject fervorFxObjL = Instantiate(controller.fevorFx);
			fervorFxObjL.transform.SetParent(controller.Character.Model.leftHandTrans);
			fervorFxObjL.transform.localPosition = Vector3.zero;
			fervorFxObjL.transform.localRotation = Quaternion.identity;
			fervorFxObjL.SetActive(true);
			Destroy(fervorFxObjL, 1f);

			GameObject fervorFxObjR = Instantiate(controller.fevorFx);
			fervorFxObjR.transform.SetParent(controller.Character.Model.rightHandTrans);
			fervorFxObjR.transform.localPosition = Vector3.zero;
			fervorFxObjR.transform.localRotation = Quaternion.identity;
			fervorFxObjR.SetActive(true);
			Destroy(fervorFxObjR, 1f);
		}
	}

	/// <summary>
	/// Clears triggerAttack so the next attack starts at once. At zero speed it cross-fades to idle
	/// over 0.1 s only if another clip is playing. When moving, it cross-fades to the move clip
	/// once, guarded by triggerMoving.
	/// </summary>
	void UpdateMovementAnim()
	{
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands)
		{
			controller.IkHands.enabled = true;
		}
		triggerAttack = false;
		animator.applyRootMotion = false;
		if (InjectCustomMoveMethod != null)
		{
			InjectCustomMoveMethod();
			return;
		}
		moveSpeed = controller.CurrentMovementSpeed();

		if (moveSpeed <= 0f)
		{
			// idle
			animator.SetBool("Moving", false);
			animator.SetFloat("Velocity Z", 0f);
			if (animator.GetCurrentAnimatorClipInfo(0).Length > 0 && !animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals(idleClip))
			{
				animator.CrossFadeInFixedTime(idleClip, 0.1f);
			}

			triggerMoving = false;
		}
		else
		{
			// running
			animator.SetBool("Moving", true);
			animator.SetFloat("Velocity Z", moveSpeed);
			if (animator.GetCurrentAnimatorClipInfo(0).Length > 0 && !animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals(moveAnimations.clipName) && !triggerMoving)
			{
				triggerMoving = true;
				animator.CrossFadeInFixedTime(moveAnimations.clipName, 0.1f, 0);
			}
		}
	}

	/// <summary>
	/// Removes any skill-aim arrow first. On death, pending triggers are cleared so that a queued
	/// attack or hit cannot play over Death1Trigger.
	/// </summary>
	void OnDeath(bool isDied)
	{
		HideArrow();
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if (isDied)
		{

			animator.speed = 1f;
			ResetTrigger();
			animator.SetTrigger("Death1Trigger");
			animator.SetBool("Moving", false);
			animator.SetInteger("Weapon", -1);
		}
		onPerformSkill = false;
	}

	/// <summary>
	/// Puts the character in the death pose, then the Revive coroutine fires Revive1Trigger 1 s
	/// before timeRevive ends. For example, a timeRevive of 5 fires it at 4 s.
	/// </summary>
	void OnRevived(bool isRevived)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if (isRevived)
		{
			animator.speed = 1f;
			animator.SetTrigger("Death1Trigger");
			animator.SetBool("Moving", false);
			animator.SetInteger("Weapon", -1);
			StartCoroutine(Revive());
		}
		onPerformSkill = false;
	}

	IEnumerator Revive()
	{
		yield return new WaitForSeconds(controller.timeRevive - 1f);
		animator.SetTrigger("Revive1Trigger");
	}

	void OnBlock(bool isBlock)
	{
		if (isBlock)
		{
			animator.SetTrigger("BlockTrigger");
		}
	}

    /// <summary>
    /// castingOrPerform true selects the perform parameters and false selects the casting ones.
    /// onPerformSkill takes that value only when the chosen list is non-empty.
    /// </summary>
    void OnAboutUseSkill(BaseSkill skill, bool castingOrPerform)
    {
		AnimTriggerInfo[] animTriggerInfos = castingOrPerform ? skill.animPerformInfo : skill.animCastingInfo;
		if (animTriggerInfos.Length > 0)
		{
			SetAnimTriggerInfo(animTriggerInfos);
			onPerformSkill = castingOrPerform;
		}
    }

	void OnDoneUseSkill(BaseSkill skill)
	{
    }
    void OnInterruptedSkill(BaseSkill skill)
    {
    }

    void OnSheathBack(bool isSheathBack)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if (isSheathBack)
		{
			ResetTrigger();
			animator.SetTrigger("WeaponSheathTrigger");
			animator.SetInteger("WeaponSwitch", -1);
		}
	}

	/// <summary>
	/// Fist overrides the defaults with WeaponSwitch 7, SheathLocation 1 and LeftRight 3.
	/// </summary>
	void OnUnsheathBack(bool isUnsheathBack)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if (isUnsheathBack)
		{
			ResetTrigger();
			animator.SetTrigger("WeaponUnsheathTrigger");
			animator.SetBool("Moving", false);
			animator.SetInteger("SheathLocation", 0);
			animator.SetInteger("WeaponSwitch", 0);
			if (controller.Character.weaponType == WeaponType.Fist)
			{
				animator.SetInteger("WeaponSwitch", 7);
				animator.SetInteger("SheathLocation", 1);
				animator.SetInteger("LeftRight", 3);
			}
		}
	}

	/// <summary>
	/// Stun, knockback and airborne share the Stunned bool. It is cleared only when none of the
	/// other two is active. For example, if a stun ends while the character is airborne, the bool
	/// stays true until OnAirborne(false).
	/// </summary>
	void OnStunned(bool isStunned)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if(isStunned)
        {
			animator.SetBool("Stunned", isStunned);
        } else
        {
			if (!controller.Character.IsKnockback && !controller.Character.IsAirborne)
			{
				animator.SetBool("Stunned", isStunned);
			}
		}
		
		if (isStunned)
		{
			ResetTrigger();
			animator.speed = 1f;
			animator.Play(stunAnim,0,0f);
		}
		onPerformSkill = false;
	}

	/// <summary>
	/// Same shared Stunned logic as OnStunned, checked against stun and airborne.
	/// </summary>
	void OnKnockback(bool isKnockback)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if(isKnockback)
        {
			animator.SetBool("Stunned", isKnockback);
		}
        else
        {
			if (!controller.Character.IsStunned && !controller.Character.IsAirborne)
			{
				animator.SetBool("Stunned", isKnockback);
			}

		}
		
		if (isKnockback)
		{
			ResetTrigger();
			animator.speed = 1f;
			animator.Play(stunAnim,0,0f);
		}
		onPerformSkill = false;
	}

	/// <summary>
	/// Same shared Stunned logic, checked against knockback and stun.
	/// </summary>
	void OnAirborne(bool isAirborne)
	{
		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}
		if (isAirborne)
		{
			animator.SetBool("Stunned", isAirborne);
		}
		else
		{
			if (!controller.Character.IsKnockback && !controller.Character.IsStunned)
			{
				animator.SetBool("Stunned", isAirborne);
			}
		}
		
		if (isAirborne)
		{
			ResetTrigger();
			animator.speed = 1f;
			animator.Play(stunAnim,0,0f);
		}
		onPerformSkill = false;
	}

	/// <summary>
	/// Root and petrify only release a skill animation hold; they set no animator parameters.
	/// </summary>
	void OnRoot(bool isRoot)
	{
		onPerformSkill = false;
	}

	void OnPetrify(bool isPetrify)
	{
		onPerformSkill = false;
	}

	/// <summary>
	/// Clears skill and IK state even when the character is dead, then faces the camera and plays
	/// Action 9 through ActionTrigger, the same value the idle taunt uses. IK is restored after 0.7
	/// s.
	/// </summary>
	void OnWin(bool isWin)
	{
		if (isWin)
		{
			onPerformSkill = false;
			HideArrow();
			if (controller.IkHands != null)
			{
				controller.IkHands.enabled = false;
			}
			if (controller.Character.IsDied)
			{
				return;
			}
			controller.gameObject.transform.LookAt(Camera.main.transform);
			animator.speed = 1f;
			animator.SetBool("Injured", false);
			animator.SetBool("Moving", false);
			animator.SetInteger("Action", 9);
			ResetTrigger();
			animator.SetTrigger("ActionTrigger");
			controller.SfxCtrl.Victory(controller.Character.characterId);

			StartCoroutine(DelayWinIKHand(0.7f));
		}
	}

	/// <summary>
	/// Applies only to the Player-tagged object during a manual cast. It hides the HUD arrow for
	/// the slot of the skill being aimed.
	/// </summary>
	void HideArrow()
    {
		if (gameObject.tag == "Player")
		{
			var p = GetComponent<PlayerController>();
			if (p.isCastingManual)
            {
				ManualSingletonMono<MainGameUI>.Instance.hudPlayer.listArrowObj[(int)p.FindSkillInSlot(p.idSkillArrowSlot)].SetActive(false);
			}
		}
	}

	IEnumerator DelayWinIKHand(float time)
	{
		yield return new WaitForSeconds(time);
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands)
		{
			controller.IkHands.enabled = true;
		}
	}

	/// <summary>
	/// The argument is ignored. The controller's ready-phase parameters are applied and IK hands
	/// come back after 0.7 s.
	/// </summary>
	void OnReadyPhase(bool isReadyPhase)
	{
		onPerformSkill = false;

		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}

		if (controller.animReadyPhaseInfo.Length > 0)
		{
			SetAnimTriggerInfo(controller.animReadyPhaseInfo);
		}

		StartCoroutine(DelayWinIKHand(0.7f));
	}

	void OnInjured(bool isInjured)
	{
		if (isInjured)
		{
			StartCoroutine(WaitBeginInjured());
		}
		else
		{
			animator.SetBool("Injured", false);
		}
	}
	/// <summary>
	/// Unless the injury is forced, this waits until casting and performing finish. It then stops
	/// the attack and sets Injured. After 1.5 s it clears the character's IsInjured flag; forced
	/// injuries are left for other code to clear.
	/// </summary>
	IEnumerator WaitBeginInjured()
	{
		if (!controller.isForceInjured)
		{
			while (controller.IsCasting || controller.IsPerforming)
			{
				yield return null;
			}
		}
			
		onPerformSkill = false;
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands)
		{
			controller.IkHands.enabled = true;
		}
		ForceStopAttack(0f);
		animator.speed = 1f;
		animator.SetBool("Injured", true);
		yield return new WaitForSeconds(1.5f);
		if (!controller.isForceInjured)
		{
			controller.Character.IsInjured = false;
		}
	}
	/// <summary>
	/// Re-applies the injured pose on every frame while a cast or perform is running.
	/// </summary>
	IEnumerator WaitStopInjured()
	{
		while (controller.IsCasting || controller.IsPerforming)
		{
			yield return null;
			ForceStopAttack(0f);
			animator.speed = 1f;
			animator.SetBool("Injured", true);
		}
	}

	/// <summary>
	/// Plays the hit reaction whatever the argument is, using Action 2 with GetHitTrigger, after
	/// clearing pending triggers.
	/// </summary>
	void OnPushBack(bool isPushBack)
	{
		onPerformSkill = false;

		if (controller.IkHands != null)
		{
			controller.IkHands.enabled = false;
		}

		ResetTrigger();
		animator.speed = 1f;
		animator.SetInteger("Action", 2);
		animator.SetBool("Blocking", false);
		animator.SetTrigger("GetHitTrigger");
	}

	/// <summary>
	/// Values are parsed from strings with int.Parse, float.Parse and bool.Parse, which throw
	/// FormatException on text that does not parse. Each Trigger entry first clears all triggers
	/// listed in ResetTrigger, so when several such triggers are listed, only the last one
	/// survives.
	/// </summary>
	void SetAnimTriggerInfo(AnimTriggerInfo[] info)
	{
		for (int i = 0; i < info.Length; i++)
		{
			var triggerInfo = info[i];
			if (triggerInfo.paramType == AnimatorControllerParameterType.Int)
			{
				animator.SetInteger(triggerInfo.key, int.Parse(triggerInfo.val));
			}
			else if (triggerInfo.paramType == AnimatorControllerParameterType.Float)
			{
				animator.SetFloat(triggerInfo.key, float.Parse(triggerInfo.val));
			}
			else if (triggerInfo.paramType == AnimatorControllerParameterType.Bool)
			{
				animator.SetBool(triggerInfo.key, bool.Parse(triggerInfo.val));
			}
			else if (triggerInfo.paramType == AnimatorControllerParameterType.Trigger)
			{
				ResetTrigger();
				animator.SetTrigger(triggerInfo.key);
			}
		}
	}

	#region event
	/// <summary>
	/// Animation events from the walk and run clips; both feet play the same footstep sound.
	/// </summary>
	public void FootR()
	{
		controller.SfxCtrl.FootSteps();
	}
	public void FootL()
	{
		controller.SfxCtrl.FootSteps();
	}

	/// <summary>
	/// The net effect of the condition is that isLastAttackInChain always ends equal to the
	/// argument. Damage is applied through the target's GetNormalHitAction using the hitInfo rolled
	/// when the attack started, and only when the controller reports the target in range.
	/// </summary>
	public void Hit(bool _isLastAttackInChain = false)
	{
		if (!_isLastAttackInChain || !isLastAttackInChain)
		{
			isLastAttackInChain = _isLastAttackInChain;
		}
		isAttackMoveEnd = true;
		if (controller.targetedCharacter != null && controller.inRange)
		{
			ActionTargetInfo target = new ActionTargetInfo();
			target.self = controller.targetedCharacter.gameObject;
			target.selfTargetedBy = base.gameObject;
			BaseAction getHitAction = controller.targetedCharacter.onGetHit.Find(r => r is GetNormalHitAction);
			if (getHitAction != null)
			{
				GameController.ExecuteActions(getHitAction, target, null, 0f, hitInfo);
			}

			hitFx.ExcuteFx(controller.Character.weaponType,target);
		}
	}


	/// <summary>
	/// With three chains, successive events give ChainIndex 1, 2, 0, 1 and so on. The counter is a
	/// float, so a chain count of 0 gives NaN rather than an exception.
	/// </summary>
	public void OnEventFinishChain()
	{
		idxChainFinishCount += 1;
		idxChain = idxChainFinishCount % SGConfigManager.configWeaponAnim.GetNumberOfChainByType(controller.Character.weaponType);
		animator.SetFloat("ChainIndex", idxChain);
	}

	/// <summary>
	/// Ignored while a skill is active. A projectile is fired only for ranged weapons, at a target
	/// that is not reviving, and carries this attack's hitInfo.
	/// </summary>
	public void Shoot(int hand)
	{
		if (controller.currSkill != null)
		{
			return;
		}
		if (controller.Character.UsingRangedWeapon())
		{
			if (controller.TargetObj != null && (!controller.targetCtrl.Character.IsRevive))
			{
				controller.ShootProjectile(hitInfo, hand);
			}
		}
	}

	public void Land()
	{
	}

	SmoothTrail trail;
	/// <summary>
	/// The trail is looked up once from the current weapon and cached. A val of 1 turns emission on
	/// and any other value turns it off.
	/// </summary>
	public void EmitTrail(int val)
	{
		if (trail == null)
		{
			trail = controller.Character.currWeapon.GetComponentInChildren<SmoothTrail>();
		}
		if (trail != null)
		{
			trail.Emit = val == 1 ? true : false;
		}
	}

	#endregion

	/// <summary>
	/// Snaps to idle immediately. The idle clip is skipped if it is null or the character is dead.
	/// </summary>
	public void ForceIdle()
	{
		animator.speed = 1f;
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands && !controller.Character.IsDied)
		{
			controller.IkHands.enabled = true;
		}
		animator.applyRootMotion = false;
		currAnimIdx = -1;
		if (idleClip != null && !controller.Character.IsDied)
		{
			animator.Play(idleClip);
		}
	}

	/// <summary>
	/// Cross-fades to idle over fadeAnimDuration seconds of real time, where 0 cuts instantly. The
	/// fade is skipped for dead characters.
	/// </summary>
	public void ForceStopAttack(float fadeAnimDuration = 0f)
	{
		animator.speed = 1f;
		if (controller.IkHands != null && controller.IkHands.isUsingIKHands && !controller.Character.IsDied)
		{
			controller.IkHands.enabled = true;
		}
		triggerAttack = false;
		animator.applyRootMotion = false;
		if (!controller.Character.IsDied)
		{
			animator.CrossFadeInFixedTime(idleClip, fadeAnimDuration);
		}
	}

	/// <summary>
	/// Matches "idle" in the layer-0 clip name without regard to case. As a side effect it sets
	/// Aiming true while idle and false otherwise.
	/// </summary>
	public bool IsEndAttackAnim()
	{
		bool hasIdle = animator.GetCurrentAnimatorClipInfo(0).Length > 0 && animator.GetCurrentAnimatorClipInfo(0)[0].clip.name.ToLower().Contains("idle");
        animator.SetBool("Aiming", hasIdle);
        return hasIdle;
	}

	/// <summary>
	/// Clears the listed triggers. Death1Trigger, IdleTrigger and BlockTrigger are not in the list
	/// and are left as they are.
	/// </summary>
	public void ResetTrigger()
	{
		animator.ResetTrigger("BlockGetHitTrigger");
		animator.ResetTrigger("CastEndTrigger");
		animator.ResetTrigger("AbilityTrigger");
		animator.ResetTrigger("SpecialAttackTrigger");
		animator.ResetTrigger("AttackTrigger");
		animator.ResetTrigger("GetHitTrigger");
		animator.ResetTrigger("Revive1Trigger");
		animator.ResetTrigger("WeaponSheathTrigger");
		animator.ResetTrigger("WeaponUnsheathTrigger");
		animator.ResetTrigger("ActionTrigger");
	}

	/// <summary>
	/// Unlike OnPushBack, this stops attacking on the controller and does not clear pending
	/// triggers.
	/// </summary>
	public void ForceAnimPushback()
	{
		controller.IsAttacking = false;
		animator.speed = 1f;
		animator.SetInteger("Action", 2);
		animator.SetBool("Blocking", false);
		animator.SetTrigger("GetHitTrigger");
	}

	/// <summary>
	/// Fires CastEndTrigger unless the clip name contains both "cast" and "end". For example,
	/// "CastLoop" fires it and "Cast_End" does not. A missing clip is treated as an empty name, so
	/// it fires.
	/// </summary>
	public void ForceAnimEndCast()
	{
		AnimatorClipInfo[] animatorClipInfo = animator.GetCurrentAnimatorClipInfo(0);
		if (animatorClipInfo.Length > 0)
		{
			var clipName = animatorClipInfo[0].clip != null ? animatorClipInfo[0].clip.name.ToLower() : "";
			if (!clipName.Contains("cast") || !clipName.Contains("end"))
			{
				animator.SetTrigger("CastEndTrigger");
			}
		}
	}

	/// <summary>
	/// Returns false without changing anything when the state is missing from layer 0. Otherwise it
	/// applies the snapshots, replays the state from time 0 rather than from any saved time, and
	/// then sets the speed.
	/// </summary>
	public bool TryResumeAnimation(AnimatorStateInfo aState, float speed, params ParameterSnapshot[] pars)
	{
		if (!animator.HasState(0, aState.shortNameHash))
		{
			return false;
		}
		if(pars.Length > 0)
        {
			for (int i = 0; i < pars.Length; i++)
			{
				switch (pars[i].ParamType)
				{
					case AnimatorControllerParameterType.Bool:
						animator.SetBool(pars[i].ParamNameHash, (bool)pars[i].Value);
						break;
					case AnimatorControllerParameterType.Float:
						animator.SetFloat(pars[i].ParamNameHash, (float)pars[i].Value);
						break;
					case AnimatorControllerParameterType.Int:
						animator.SetInteger(pars[i].ParamNameHash, (int)pars[i].Value);
						break;
					case AnimatorControllerParameterType.Trigger:
						animator.SetTrigger(pars[i].ParamNameHash);
						break;
					default:
						break;
				}
			}
		}

		animator.Play(aState.shortNameHash, 0, 0f);
		animator.speed = speed;
		return true;
	}

	public bool IsLastAttackInChain()
	{
		return isLastAttackInChain;
	}

	public bool IsCritAttack()
	{
		return hitInfo != null && hitInfo.isCritDmg;
	}

	/// <summary>
	/// Hash of the layer-0 state last written to the replay. Starting at -1 makes the first
	/// serialize always write it.
	/// </summary>
	int lastPathHash = -1;

	public void OnReplayStart()
	{
		animator.ResetTrigger("CastEndTrigger");
		animator.SetBool("Channeling", false);
	}

	public void OnReplayUpdate()
	{

	}

	/// <summary>
	/// Record layout: speed (float), changed (bool), then, only when changed, the clip count and
	/// the state hash (ints), then Stunned and Injured (bools). OnReplayDeserialize reads exactly
	/// this order, so both must change together.
	/// </summary>
	public void OnReplaySerialize(ReplayState state)
	{
		if (!Application.isPlaying)
			return;

		state.Write(animator.speed);

		bool changed = lastPathHash != animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
		
		state.Write(changed);

		if (changed)
		{
			state.Write(animator.GetCurrentAnimatorClipInfo(0).Length);
			state.Write(animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
			lastPathHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
		}
		state.Write(animator.GetBool("Stunned"));
		state.Write(animator.GetBool("Injured"));
	}

	/// <summary>
	/// The recorded state is played only when a clip was playing on layer 0 when it was recorded.
	/// </summary>
	public void OnReplayDeserialize(ReplayState state)
	{
		if (!Application.isPlaying)
			return;

		// Read the animator speed
		animator.speed = state.ReadFloat();

		bool clipChanged = state.ReadBool();

		// Check the hash
		if (clipChanged)
		{
			int length = state.Read32();
			int hash = state.Read32();

			if (length > 0)
			{
				animator.Play(hash);
			}
		}
		animator.SetBool("Stunned", state.ReadBool());
		animator.SetBool("Injured", state.ReadBool());
	}


	/// <summary>
	/// The replay has been paused
	/// </summary>
	/// <param name="paused">Is the replay manager paused</param>
	public void OnReplayPlayPause(bool paused)
	{
		// Freezes the animator while paused. Unpausing does not restore the speed here; the next
		// deserialized frame writes it.
		if (paused)
		{
			animator.speed = 0f;
		}
	}

	/// <summary>
	/// The replay has been reset back to its original state
	/// </summary>
	public void OnReplayReset()
	{
		// Stops the animator until replay data sets a speed again.
		animator.speed = 0f;
	}
}
