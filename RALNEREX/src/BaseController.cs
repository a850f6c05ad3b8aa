/*
 * Drives one fighter in a battle: it queues, range-checks and fires skills, runs normal attacks
 * and projectiles, applies incoming hits and death, and animates displacement effects such as
 * pushback and knockback. Awake caches sibling components and subscribes to the BaseCharacter's
 * status events. Start builds the skill slots, then waits for the game to start before Init
 * finishes setup. Each frame, Update advances movement effects, status effects, skill slots and
 * the queued-skill state machine (nextSkill → currSkill, with autoSkill re-queued after each use).
 * Targeting state (TargetInteract, targetObj and its cached targetCtrl) is shared by attacks,
 * skills, GetHit damage modifiers and the knockback-style effects, which all push away from
 * targetObj.
 */
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseController : MonoBehaviour 
{
	/// <summary>
	/// Prefabs for the initial skills; SetSkillSlots turns entry i into slot i.
	/// </summary>
	public List<GameObject> startingSkills = new List<GameObject>();
	/// <summary>
	/// Filled at runtime by SetSkillSlots; not serialized, so it always starts empty from the field
	/// initializer.
	/// </summary>
	[System.NonSerialized] public List<SkillSlot> skillSlots = new List<SkillSlot>();
	#region PROTECTED member variables
	/// <summary>
	/// Cleared by StopNormalAttack whenever an attack chain is stopped.
	/// </summary>
	protected List<Interactable> listInteracting = new List<Interactable>();
	#endregion

	#region ASSIGNABLE, AUTO-SET, or READ-ONLY member variables
	/// <summary>
	/// Set false once EnrageCaculate has applied the stored damageStack and spawned the enrage
	/// effect, so that bonus is granted only once.
	/// </summary>
	[HideInInspector] public bool plusDamageStack = true;
	[HideInInspector] public float currentCountDingDingDing = 1.0f;
	[HideInInspector] public int	 countDingDingDing = 1;
	[HideInInspector] public bool triggerDeafensingBlast = true;
	[HideInInspector] public bool triggerTransformer = true;
	/// <summary>
	/// -1 marks that no card is selected.
	/// </summary>
	[HideInInspector] public int	 currentCard = -1;
	/// <summary>
	/// Enemies touched while IsChargeAndRush is on, collected once each by OnTriggerEnter.
	/// </summary>
	[HideInInspector] public List<GameObject> listTargetChargeAndRush = new List<GameObject>();
	[HideInInspector] public bool canPushBack = true;
	#endregion

	#region GET-ONLY PROPERTIES
	//Get the Actor's navigation subcontroller
	public BaseNaviCharacter Navigation
	{
		// Filled in Awake from the BaseNaviCharacter on the same object; may be null before Awake
		// runs.
		get { 
			return navi;
		}
	}

	//Gets the Actor's common character properties and function subcontroller
	public BaseCharacter Character
	{
		get {
			// Lazily looked up so the property works even if it is read before Awake.
			if (_character == null)
			{
				_character = gameObject.GetComponent<BaseCharacter>();
			}
			return _character;
		}
	}

	public CharacterAnimCtrl AniCtrl
	{
		get {
			// Both the controller and its animator are resolved lazily; the animator is taken from
			// the first Animator found in the children when the controller has none assigned.
			if (aniCtrl == null)
			{
				aniCtrl = GetComponent<CharacterAnimCtrl>();
			}
			if (aniCtrl != null)
			{
				if (aniCtrl.animator == null)
				{
					
					aniCtrl.animator = transform.GetComponentInChildren<Animator>();
				}
			}
			return aniCtrl;
		}
	}

	public SfxCharacterController SfxCtrl
	{
		get
		{
			if (sfxCtrl == null)
			{
				sfxCtrl = GetComponent<SfxCharacterController>();
			}
			return sfxCtrl;
		}
	}

	public IKHands IkHands
	{
		get {
			// A default model is created on demand if none exists yet, because IKHands lives on
			// the model, not on this object.
			if (ikHands == null)
			{
				if (Character.Model == null)
				{
					Character.InitDefaultModel();
				}
				ikHands = Character.Model.GetComponent<IKHands>();
			}
			return ikHands;
		}
		set
		{
			ikHands = value;
		}
	}
	#endregion

	#region PUBLIC AND INTERFACE FUNCTIONS

	/// <summary>
	/// Subclasses override this to report what kind of actor they are; layerType reads it.
	/// </summary>
	public virtual ActorType actorType()
	{
		return ActorType.None;
	}

	// Have this actor targeted on an actual character
	public BaseCharacter targetedCharacter { get; protected set; }

	// Characters that are targeting on this actor right now
	public BaseCharacter selfTargetedBy { get; set; }

	// Have this actor targeted on an item actor
	public BaseItem TargetedItem { get; protected set; }

	// When targeting on/stopping on targeting ANY character (can be custom definition in subclass)
	protected virtual void OnCharacterTargeted(BaseCharacter character)
	{ }

	// When this actor targeted by other characters
	protected virtual void OnTargetedByCharacter(BaseCharacter character)
	{ }

	// When targeting on/stopping on targeting ANY item (can be custom definition in subclass)
	protected virtual void OnItemTargeted(bool becomeTargeted, BaseItem item)
	{ }

	public Interactable TargetInteract
	{
		get
		{
			return _targetInteract;
		}
		set
		{
			// Callback called when stop targeting a character
			if (targetedCharacter != null)
				OnCharacterTargeted(targetedCharacter);
			targetedCharacter = null;
			_targetInteract = value;
			if (_targetInteract is BaseCharacter)
			{
				targetedCharacter = (BaseCharacter)_targetInteract;
				// Requires the targeted character to have a Controller; the target then knows who
				// is aiming at it.
				targetedCharacter.Controller.selfTargetedBy = this.Character;
				// Callback called when targeting on a character
				OnCharacterTargeted(targetedCharacter);
			}
		}
	}

	/// <summary>
	/// Returns ActorType.None and logs an error when no BaseCharacter is found, instead of calling
	/// the override.
	/// </summary>
	public ActorType layerType {
		get {
			if (Character != null)
			{
				return actorType();
			}
			Debug.LogError("The Character is null!!!");
			return ActorType.None;
		}
	}

	/// <summary>
	/// The skill that is casting or performing now; Update clears it once it does neither.
	/// </summary>
	public BaseSkill currSkill { get; protected set; }
	/// <summary>
	/// Skill waiting to be used; Update fires it once it is ready, allowed by the cooldown manager
	/// and within range.
	/// </summary>
	public BaseSkill nextSkill { get; protected set; }
	public GameObject nextSkillTarget { get; private set; }
	/// <summary>
	/// Stored squared (castRange * castRange) so Update can compare it with sqrMagnitude without a
	/// square root.
	/// </summary>
	public float nextSkillMaxDistance { get; private set; }
	/// <summary>
	/// Refreshed from nextSkillTarget's position every frame before the range check, or set to this
	/// actor's own position when there is no target.
	/// </summary>
	public Vector3 nextSkillLocation { get; set; }
	/// <summary>
	/// True between UseSkill with an AroundLocation skill and SubmitAOETarget or
	/// CancelAOETargeting.
	/// </summary>
	public bool InAOESelectMode { get; private set; }
	public BaseSkill AOESkill { get; private set; }
	#endregion
	
	#region UPDATE FLAGS
	public bool IsAttacking
	{
		get
		{
			return isAttacking;
		}
		set
		{
			isAttacking = value;
		}
	}

	public bool IsImmuneEffect
	{
		get
		{
			return isImmuneEffect;
		}
		set
		{
			isImmuneEffect = value;
		}
	}

	public bool IsRevive
	{
		get
		{
			return isRevive;
		}
		set
		{
			isRevive = value;
		}
	}

	public bool IsEnrage
	{
		get
		{
			return isEnrage;
		}
		set
		{
			isEnrage = value;
		}
	}

	public bool IsFervor
	{
		get
		{
			return isFervor;
		}
		set
		{
			isFervor = value;
		}
	}

	public bool IsKaioken
	{
		get
		{
			return isKaioken;
		}
		set
		{
			isKaioken = value;
		}
	}

	public bool IsEntanglingClaws
	{
		get
		{
			return isEntanglingClaws;
		}
		set
		{
			isEntanglingClaws = value;
		}
	}

	public bool IsFeast
	{
		get
		{
			return isFeast;
		}
		set
		{
			isFeast = value;
		}
	}

	public bool IsCoupDeGrace
	{
		get
		{
			return isCoupDeGrace;
		}
		set
		{
			isCoupDeGrace = value;
		}
	}

	public bool IsNormalPunch
	{
		get
		{
			return isNormalPunch;
		}
		set
		{
			isNormalPunch = value;
		}
	}

	public bool IsMeditate
	{
		get
		{
			return isMeditate;
		}
		set
		{
			isMeditate = value;
		}
	}

	public bool IsSlowTime
	{
		get
		{
			return isSlowTime;
		}
		set
		{
			isSlowTime = value;
		}
	}

	public bool IsDeflect
	{
		get
		{
			return isDeflect;
		}
		set
		{
			isDeflect = value;
		}
	}

	public bool IsLivingShadow
	{
		get
		{
			return isLivingShadow;
		}
		set
		{
			isLivingShadow = value;
		}
	}

	public bool IsDingDingDing
	{
		get
		{
			return isDingDingDing;
		}
		set
		{
			isDingDingDing = value;
		}
	}

	public bool IsDividedWeStand
	{
		get
		{
			return isDividedWeStand;
		}
		set
		{
			isDividedWeStand = value;
		}
	}

	public bool IsDeafensingBlast
	{
		get
		{
			return isDeafensingBlast;
		}
		set
		{
			isDeafensingBlast = value;
		}
	}

	public bool IsRagingBlast
	{
		get
		{
			return isRagingBlast;
		}
		set
		{
			isRagingBlast = value;
		}
	}

	public bool IsMonsoon
	{
		get
		{
			return isMonsoon;
		}
		set
		{
			isMonsoon = value;
		}
	}

	public bool IsTransformer
	{
		get
		{
			return isTransformer;
		}
		set
		{
			isTransformer = value;
		}
	}

	public bool IsDashedByTransformer
	{
		get
		{
			return isDashedByTransformer;
		}
		set
		{
			isDashedByTransformer = value;
		}
	}

	public bool IsTrueForm
	{
		get
		{
			return isTrueForm;
		}
		set
		{
			isTrueForm = value;
		}
	}

	public bool IsAlphaStrike
	{
		get
		{
			return isAlphaStrike;
		}
		set
		{
			isAlphaStrike = value;
		}
	}

	public bool ReadySkill
	{
		get
		{
			return readySkill;
		}
		set
		{
			readySkill = value;
		}
	}

	public bool IsChargeAndRush
	{
		get
		{
			return isChargeAndRush;
		}
		set
		{
			isChargeAndRush = value;
		}
	}
	#endregion

	#region CACHE FOR TARGET
	public bool isPlayer { get; protected set; }
	/// <summary>
	/// The setter also caches targetCtrl from the new object, so it needs a non-null value. The
	/// skill and GetHit code reads targetCtrl without looking it up again.
	/// </summary>
	public GameObject TargetObj
	{
		get
		{
			return targetObj;
		}
		set
		{
			targetObj = value;
			targetCtrl = targetObj.GetComponent<BaseController>();
		}
	}

	#endregion

	#region INITIALIZE, UPDATE, and OTHER FUNCTIONS

	// Use this for initialization
	protected virtual void Awake () 
	{
		// Reset every queued-skill field so Update starts with no pending skill.
		InAOESelectMode = false;
		currSkill = null;
		nextSkill = null;
		autoSkill = null;
		nextSkillTarget = null;
		autoSkillTarget = null;
		nextSkillMaxDistance = 0;

		_tr = transform;

		_character = GetComponent<BaseCharacter>();
		navi = GetComponent<BaseNaviCharacter>();

		aniCtrl = GetComponent<CharacterAnimCtrl>();
		if (aniCtrl == null)
		{
			Debug.LogWarning(string.Format("The Character ({0}) does not have an Animation Control.", gameObject.name));
		}

		// These subscriptions need a BaseCharacter on the same object; Character must not be null
		// here.
		Character.OnAboutUseSkill += OnAboutUseSkill;

		Character.OnPetrify	+= OnPetrifyed;
		Character.OnRoot		+= OnRooted;
		Character.OnStunned	+= OnStunned;
		Character.OnSlowed	+= OnSlowed;
		Character.OnKnockback	+= OnKnockback;
		Character.OnAirBorne	+= OnAirborne;
		Character.OnRevive	+= OnRevived;
		Character.OnSheathBack	+= OnSheathBack;
		Character.OnUnsheathBack	+= OnUnsheathBack;
	}

	/// <summary>
	/// Runs as a coroutine. Skill slots are built right away, but Init waits until the
	/// GameController reports the game started, then waits a further 0.05 s.
	/// </summary>
	protected virtual IEnumerator Start()
	{
		SetSkillSlots();
		
		while (!ManualSingletonMono<GameController>.Instance.startedGame)
        {
			yield return null;
        }

		// Tao delay chet
		yield return new WaitForSeconds(0.05f);
		Init();
	}
	
	/// <summary>
	/// Empties the starting prefabs, the slots and the character's own skill list; each list is
	/// skipped if it is null.
	/// </summary>
	public void ClearStartingSkills()
	{
		if (startingSkills != null)
		{
			startingSkills.Clear();
		}
		if (skillSlots != null)
		{
			skillSlots.Clear();
		}
		if (Character.skills != null)
		{
			Character.skills.Clear();
		}
	}
	
	/// <summary>
	/// Does nothing when there are no starting skills, so skillSlots keeps its previous contents.
	/// When the cooldown manager is not using its default behavior, the list is padded with empty
	/// slots up to 4, or 5 if a skill is innate. Example: 3 starting skills and no innate skill
	/// give 4 − 3 = 1 extra empty slot. With more starting skills than the limit, emptySlots is
	/// negative and no padding is added.
	/// </summary>
	public void SetSkillSlots() 
	{
		if (startingSkills.Count > 0)
		{
			skillSlots = new List<SkillSlot>(startingSkills.Count);
			for (int i = 0; i < startingSkills.Count; i++)
			{
				skillSlots.Add(new SkillSlot());
				if (i < startingSkills.Count)
				{
					SetSkillSlot(i, startingSkills[i]);
				}
			}

			if (!SkillCooldownManager.Instance.UseDefaultBehavior)
			{
				// HasInnate inspects the slots filled just above, so it must run after the loop.
				int limitSlots = HasInnate() ? 5 : 4;
				int emptySlots = limitSlots - startingSkills.Count;
				for (int i = 0; i < emptySlots; i++)
				{
					skillSlots.Add(new SkillSlot());
				}
			}
		}
	}

	/// <summary>
	/// Restores full HP and base move speed, then scans the slots once to set the per-skill flags
	/// that GetHit and Update rely on.
	/// </summary>
	public virtual void Init()
	{
		currentCountDingDingDing = 1;
		
		Character.currentHP = Character.totalAttr.maxHP;
		Character.MoveSpeed = Character.totalAttr.movSpeed;

		for (int i = 0; i < skillSlots.Count; i++)
		{
			if (skillSlots[i].Skill != null)
			{
				if (SkillCooldownManager.Instance.UseDefaultBehavior)
				{
					// Under default behavior each skill's cooldown is scaled by (1 −
					// cooldownReduction/100) and then clamped to [1, 1000]. This runs on every
					// Init, so repeated calls scale again.
					skillSlots[i].Skill.timeCooldown *= (1 - (Character.totalAttr.cooldownReduction / 100));

					skillSlots[i].Skill.timeCooldown = Mathf.Clamp(skillSlots[i].Skill.timeCooldown, 1, 1000);
				}

				// Init uses this id to set haveInterventionSkill; GetHit searches for the same id.
				if (skillSlots[i].Skill.id == 3020500)
				{
					haveInterventionSkill = true;
				}
				
				// Init uses this id to set haveChargeAndRushSkill, which makes GetHit refresh the
				// model colour from current HP.
				if (skillSlots[i].Skill.id == 3000200)
				{
					haveChargeAndRushSkill = true;
					Character.Model.SetBigdaddyColor(Character.currentHP, Character.totalAttr.maxHP);
				}

				if (skillSlots[i].Skill.targetType == AbilityTargetType.Innate)
				{
					haveInnateSkill = true;
				}
			}
		}
		
		// isPlayer is set from the tag here, after the skills are scanned; UI calls read it to
		// choose a side.
		if (this.CompareTag("Player"))
        {
			isPlayer = true;
        }

		SkillCooldownManager.Instance.InitCharacter(this);
		
		inited = true;
	}

	protected virtual void Update () 
	{
		// Once the character is dead, nothing below runs: no movement effects, no status updates
		// and no skill processing.
		if (Character.IsDied)
		{
			return;
		}

        if (haveInnateSkill && !ManualSingletonMono<GameController>.Instance.isDemoAbility)
		{
			// Sends fury as a fraction of the configured maximum to the innate bar. For example,
			// 40 fury against a maxFury of 100 shows 0.4.
			ManualSingletonMono<MainGameUI>.Instance.SetInnatePowerValue(Character.totalAttr.furyPower / SGConfigManager.configInnatePower.GetConfigById(0).maxFury, isPlayer);
		}
		// canMove false pins the actor every frame by zeroing speed and stopping navigation.
		if (!canMove)
		{
			Character.MoveSpeed = 0;
			Navigation.Stop();
		}
		
		if (isEnrage && enrageFxTemp != null)
		{
			enrageFxTemp.transform.position = this.transform.position;
		}

        // Lava checks run only on the fire scenes, and only once the map impact has happened.
        if (SceneName.IsBattleGroundOnFire || SceneName.IsTestGroundOnFire)
		{
			if (ManualSingletonMono<GameController>.Instance.isMapImpact)
			{
				CheckBurnGroundOnFire();
			}
		}

		// These displacement updates each move transform.position directly; several can be active
		// in the same frame.
		UpdatePushback();
		UpdateKnockback();
		UpdateDeafensingBlast();
		UpdateDashedByTransformer();
		UpdateCooldownPoint();

		if (Character.actorClass != null)
		{
			Character.actorClass.Update();
		}

		UpdateStatusEffects();

		if (!ManualSingletonMono<GameController>.Instance.isDemoAbility)
		{
			UpdateSkillSlot();
		}
		
		// A simple cooldown. Once canShowBlockDamage is false, it becomes true again after more
		// than 0.3 s of accumulated frame time.
		if (!canShowBlockDamage)
		{
			blockDamageTime += Time.deltaTime;
			if (blockDamageTime > blockDamageInterval)
			{
				blockDamageTime = 0;
				canShowBlockDamage = true;
			}
		}
		
		// Update our skills, if we have one, if it is done execute, cancel skill
		if (currSkill != null)
		{
			// The running skill is released only when it is neither casting nor performing; until
			// then, no queued skill can start.
			if (!currSkill.IsCasting && !currSkill.IsPerforming)
			{
				currSkill = null;
			}
		}
		//Try and perform the skill we'd like to perform
		else if (nextSkill != null && nextSkill.IsReady && SkillCooldownManager.Instance.CheckCanUseSkill(this, nextSkill))
		{
			// nextSkillLocation follows a moving target, so the range check below uses where the
			// target is now.
			if (nextSkillTarget != null)
			{
				nextSkillLocation = nextSkillTarget.transform.position;

				Interactable targetInteractable = nextSkillTarget.GetComponent<Interactable>();
				if (targetInteractable != null)
				{
					// Huy skill vi target da tam thoi thoat khoi tat ca cac tranh dau
					if (!targetInteractable.canBeTargeted)
					{
						ClearQueuedSkill();
						return;
					}
				}
			}
			else
			{
				nextSkillLocation = transform.position;
			}

			//We have a next skill, and its a targeted one, and our target is no longer valid. clear the skill and return
			if (nextSkill.targetMech == BaseSkill.TargetingMechanic.AtTargeted || nextSkill.targetMech == BaseSkill.TargetingMechanic.AroundTargeted)
			{
				if (!nextSkill.IsValidTarget(nextSkillTarget))
				{
					ClearQueuedSkill();
					return;
				}
			}

			// Both the character's own permission and the squared-distance check must pass. If
			// either fails, the skill stays queued and is retried next frame. Example: castRange 5
			// is stored as 25, so a target 4 units away (16) fires and one 6 units away (36)
			// waits.
			if( _character.CanPerformSkillNow(nextSkill, nextSkillLocation) )
			{
				// If we're close enough, then use the skill and set the current my skill to it.
				if (Mathf.Abs((nextSkillLocation - _tr.position).sqrMagnitude) <= nextSkillMaxDistance)
				{
					currSkill = nextSkill;
					nextSkill.Use( (gameObject), nextSkill.FindTargetsAround(nextSkillLocation, nextSkillTarget), nextSkillLocation );
					
					if (OnStartUseSkill != null)
					{
						OnStartUseSkill(this, nextSkill);
					}
					
					// Each living-shadow copy looks up its own skill with the same id and casts it
					// at this actor's target; the skill with id 3030700 is not mirrored.
					for (int i = 0; i < listLivingShadowObjs.Count; i++)
					{
						if (listLivingShadowObjs[i] != null)
						{
							BaseController objCtrl = listLivingShadowObjs[i].GetComponent<BaseController>();
							BaseSkill skillUsing = objCtrl.Character.skills.Find(r => r.id == nextSkill.id);
							if (skillUsing.id != 3030700)
							{
								objCtrl.UseSkill(skillUsing, targetObj, false);
							}
						}
					}
					
					nextSkill = null;
					nextSkillTarget = null;

					// A skill queued with setAsAutoQueueSkill re-queues itself after each use, so
					// it repeats until cleared.
					if (autoSkill != null)
					{
						UseSkill(autoSkill, autoSkillTarget, true);
					}
				}
			}
		}
	}

	//The following functions determine if the current targeted item in range
	protected virtual bool IsTargetInRange(Transform tarTransform)
	{
		// Both heights are set to 0.5, so only horizontal distance counts. The result is compared
		// against interactDistanceMin as a squared value: 3 units apart gives 9, which is in range
		// only when interactDistanceMin is at least 9.
		Vector3 a = tarTransform.position;
		Vector3 b = _tr.position;
		a.y = b.y = 0.5f;
		return (a - b).sqrMagnitude <= interactDistanceMin;
	}

	//The Follow up on the attacking occur here, also it check if the target is in range
	protected void UpdateTargetAttack()
	{
		// Nothing is checked while not attacking, without a target, or during a skill.
		if (!isAttacking || TargetInteract == null || IsCasting || IsPerforming)
		{
			return;
		}

		if (targetedCharacter != null)
		{
			// An out-of-range target stops the attack only when the animation is neither the last
			// in its chain nor a crit, so those finish first.
			if (!IsTargetInRange(targetedCharacter.transform) && !AniCtrl.IsLastAttackInChain() && !AniCtrl.IsCritAttack())
			{
				StopNormalAttack(0.5f);
				OnCharacterTargeted(targetedCharacter);
			}
		}
	}

	/// <summary>
	/// At quality setting 2 or below, the LOD1 lava object is sampled, otherwise LOD0. The actor
	/// counts as burning when the lava surface is more than 0.05 above its local height.
	/// triggerBurn makes the burn coroutine start once on entering and re-arms only after the actor
	/// is out again.
	/// </summary>
	protected void CheckBurnGroundOnFire()
	{
		if (PlayerPrefs.GetInt("QualitySetting", 0) <= 2)
        {
			if (ManualSingletonMono<GameController>.Instance.mapController.animMapImpactLod1[0].transform.localPosition.y > transform.localPosition.y + 0.05f)
			{
				if (triggerBurn)
				{
					triggerBurn = false;
					isBurnInGroundOnFire = true;
					StopBurn();
					burnCoroutine = StartCoroutine(Burn(1.0f));
				}
			}
			else
			{
				isBurnInGroundOnFire = false;
				triggerBurn = true;
			}
        }
		else
        {
			if (ManualSingletonMono<GameController>.Instance.mapController.animMapImpactLod0[0].transform.localPosition.y > transform.localPosition.y + 0.05f)
			{
				if (triggerBurn)
				{
					triggerBurn = false;
					isBurnInGroundOnFire = true;
					StopBurn();
					burnCoroutine = StartCoroutine(Burn(1.0f));
				}
			}
			else
			{
				isBurnInGroundOnFire = false;
				triggerBurn = true;
			}
        }
	}

	/// <summary>
	/// isMapDrop is consumed on the first check. A falling coroutine starts only if no floor is
	/// under the actor and it can still be targeted.
	/// </summary>
	protected void CheckFalling()
	{
		if (Character.IsDied)
		{
			return;
		}
		
		if (isMapDrop)
		{
			isMapDrop = false;
			if (!IsOnFloor() && Character.canBeTargeted)
			{
				StartCoroutine(Falling());
			}
		}
		
		// Below y = −1 the character's death actions run, once for every call while it stays below
		// that height.
		if (Character.transform.position.y < -1.0f)
		{
			ActionTargetInfo actionTarget = new ActionTargetInfo();
			actionTarget.self = gameObject;
			GameController.ExecuteActions(Character.onDeath, actionTarget, null);
		}
	}
	
	/// <summary>
	/// On the first frame of the effect, the end point is fixed at distancePushbackByTransformer
	/// away from targetObj, flattened to the ground plane. Each frame then closes the gap by
	/// deltaTime × 3, so the motion eases out. Without a target the direction is zero and the actor
	/// stays put.
	/// </summary>
	protected void UpdateDashedByTransformer()
	{
		if (isDashedByTransformer)
		{
			if (triggerTransformer)
			{
				triggerTransformer = false;
				Vector3 direction = (targetObj != null) ? (transform.position - targetObj.transform.position).normalized : Vector3.zero;
				direction.y = 0;
				posEndTransformer = transform.position + (direction * distancePushbackByTransformer);
			}
			transform.position = Vector3.Lerp(transform.position, posEndTransformer, Time.deltaTime * 3);
		}
	}

	/// <summary>
	/// Same scheme as the Transformer dash, with a fixed 2.5-unit push and a faster rate of
	/// deltaTime × 6. triggerDeafensingBlast must be re-armed elsewhere before the next blast
	/// computes a new end point.
	/// </summary>
	protected void UpdateDeafensingBlast()
	{
		if (isDeafensingBlast)
		{
			if (triggerDeafensingBlast)
			{
				triggerDeafensingBlast = false;
				Vector3 direction = (targetObj != null) ? (transform.position - targetObj.transform.position).normalized : Vector3.zero;
				direction.y = 0;
				posEndDeafensingBlast = transform.position + direction * 2.5f;
			}
			transform.position = Vector3.Lerp(transform.position, posEndDeafensingBlast, Time.deltaTime * 6);
		}
	}

	/// <summary>
	/// Runs only while a target exists, because the push direction is measured from it. The lerp
	/// rate is deltaTime × 8.
	/// </summary>
	protected void UpdateKnockback()
	{
		if (Character.IsKnockback && targetObj != null)
		{
			if (triggerKnockBack)
			{
				triggerKnockBack = false;
				Vector3 direction = (targetObj != null) ? (transform.position - targetObj.transform.position).normalized : Vector3.zero;
				direction.y = 0;
				posEndKnockBack = transform.position + (direction * distanceKnockBack);
			}
			transform.position = Vector3.Lerp(transform.position, posEndKnockBack, Time.deltaTime * 8);
		}
	}
	
	/// <summary>
	/// The first pushback frame disables the trigger collider and the nav agent so the body can be
	/// moved by hand. A critical push overrides the distance with 1.0 and adds camera shake and a
	/// hit sound. At 60 fps the rate of deltaTime × 30 is about 0.5, so each frame halves the
	/// remaining gap. The push ends within 0.05 of the end point.
	/// </summary>
	protected void UpdatePushback()
	{
		if (Character.IsPushBack)
		{
			Character.IsEndPushBack = false;
			if (triggerPushBack)
			{
				GetComponent<BoxCollider>().isTrigger = false;
				Navigation.agent.enabled = false;
				float pushDist = isForcingPusback ? forcingPushbackDistance : pushBackDistance;
				pushDist = pushDist > 0 ? pushDist : 0;
				
				if (criticalPushBack || criticalPushBackInAtkState)
				{
					StartCoroutine(GetHitSfx());
					GameController.MainCamCtrl.Shakecamera(0.2f, 1.5f);
					pushDist = 1.0f;
					criticalPushBack = false;
					criticalPushBackInAtkState = false;
				}
				Vector3 direction = (targetObj != null) ? (transform.position - targetObj.transform.position).normalized : Vector3.zero;
				direction.y = 0;
				posEndPushBack = transform.position + (direction * pushDist);
				triggerPushBack = false;
				isForcingPusback = false;
			}

			transform.position = Vector3.Lerp(transform.position, posEndPushBack, Time.deltaTime * 30);
			if (Vector3.Distance(transform.position, posEndPushBack) < 0.05f)
			{
				Character.IsPushBack = false;
				Character.IsEndPushBack = true;
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				// Back on the floor, navigation resumes; over empty space, gravity is turned on
				// instead so the actor drops.
				if (IsOnFloor())
				{
					GetComponent<BoxCollider>().isTrigger = true;
					Navigation.agent.enabled = true;
				}
				else
				{
					GetComponent<Rigidbody>().useGravity = true;
				}
			}
		}
	}

	/// <summary>
	/// -1 means no distance was given, so the normal pushBackDistance is used. The forced flag is
	/// cleared after the first pushback frame.
	/// </summary>
	public void ForcePushback(float _forcingPushbackDis = -1)
	{
		Character.IsPushBack = true;
		triggerPushBack = true;
		isForcingPusback = true;
		forcingPushbackDistance = _forcingPushbackDis != -1 ? _forcingPushbackDis : pushBackDistance;
	}

	/// <summary>
	/// isFalling is set at once, so ShowResultCaption can report a ring-out. Physics takes over
	/// only after 0.5 s.
	/// </summary>
	protected IEnumerator Falling()
    {
		isFalling = true;
		
		yield return new WaitForSeconds(0.5f);
		Navigation.agent.enabled = false;
		GetComponent<Rigidbody>().useGravity = true;
    }

	//FUNCTION FOR USING SKILLS/ATTACKING

	private void OnAboutUseSkill(BaseSkill curSkill, bool castingOrPerform)
	{
		if (targetObj != null)
		{
			Vector3 direction = targetObj.transform.position - transform.position;
			// A max step of 25 radians is larger than any angle between two directions, so the
			// actor turns fully to face the target in one call.
			Vector3 newDir = Vector3.RotateTowards(transform.forward, direction, 25, 0F);
			transform.rotation = Quaternion.LookRotation(newDir);;
		}
	}
	
	/// <summary>
	/// Area and self skills, skills with an empty mask and AroundTargeted skills always count as in
	/// range. Other skills need a targetObj that the skill accepts (the skill with id 3020500 is
	/// let through regardless) and a squared distance within castRange². Example: castRange 3
	/// allows up to 9.
	/// </summary>
	public virtual bool IsSkillTargetInRange(BaseSkill s)
	{
		if (s == null)
		{
			return false;
		}

		if (s.targetMech == BaseSkill.TargetingMechanic.AroundOwner || s.targetMech == BaseSkill.TargetingMechanic.AroundLocation)
		{
			return true;
		}
	
		if (s.validTargetsMask == 0)
		{
			return true;
		}

		if (s.validTargetsMask == ActorType.Self)
		{
			return true;
		}
		
		if (s.targetMech == BaseSkill.TargetingMechanic.AroundTargeted)
		{
			return true;
		}

		if (s.validTargetsMask == 0 && targetObj == null)
		{
			return true;
		}
		
		if (targetObj == null)
		{
			return false;
		}

		if (s.IsValidTarget(targetObj) || s.id == 3020500)
		{
			return Mathf.Abs((targetObj.transform.position - _tr.position).sqrMagnitude) <= (s.castRange * s.castRange);
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Drops a queued skill only if it was aimed at this target, runs the target's clear-target
	/// actions, and then clears TargetInteract, which also triggers OnCharacterTargeted.
	/// </summary>
	public virtual void ClearTarget()
	{
		if (TargetInteract != null)
		{
			//The current skill has no direct target, if it is currently targeting this, clear it
			ClearQueuedSkill(TargetInteract.gameObject);

			ActionTargetInfo actionTargetInfo = new ActionTargetInfo();
			actionTargetInfo.self = this.gameObject;
			actionTargetInfo.targeted = TargetInteract.gameObject;
			GameController.ExecuteActions(TargetInteract.onClearTargetActions, actionTargetInfo, null);
			TargetInteract = null;
		}
	}

	/// <summary>
	/// Busy only while a current skill exists that the owner cannot interrupt.
	/// </summary>
	public virtual bool NotBusy()
	{
		if (currSkill != null)
		{
			return currSkill.ownerCanInterrupt;
		}

		//If there's no skill or our skill can be interrputed, return true.
		return true;
	}

	public virtual float CurrentMovementSpeed()
	{
		if (navi == null)
		{
			return 0;
		}

		return navi.CurrentSpeed();
	}

	public virtual void RequestMoveTo(Vector3 position)
	{
		// Move requests are ignored while the animation controller reports OnEndCasting.
		if (aniCtrl.OnEndCasting)
		{
			return;
		}

		navi.MoveTo(position, Character.MoveSpeed, Character.turnSpeed);
	}

	public virtual bool IsIdle()
	{
		return (navi.CurrentSpeed() == 0);
	}
	
	public void Attack()
	{
		IsAttacking = true;
	}
	
	/// <summary>
	/// Does nothing without a targeted character. The projectile is taken from the pool by weapon
	/// type, or the Transformer projectile when isTransformer is set. A weapon type not listed
	/// leaves projectile null.
	/// </summary>
	public void ShootProjectile(HitInfo hitInfo, int hand)
	{
		if (targetedCharacter == null)
			return;

		GameObject projectile = null;
		if (isTransformer == false)
		{
			// Get Projectile
			switch (Character.currWeapon.weaponType)
			{
				case WeaponType.Crossbow:
					projectile = ADPoolManager.instance.GetPooledObject("Stone Crossbow");
					break;
				case WeaponType.Rifle:
					projectile = ADPoolManager.instance.GetPooledObject("Rifle projectile");
					break;
				case WeaponType.Staff:
					projectile = ADPoolManager.instance.GetPooledObject("Scepter");
					break;
			}
		}
		else
		{
			projectile = ADPoolManager.instance.GetPooledObject("Transformer");
		}

		// rotate projectile
		Transform tf = targetObj.transform;
		Vector3 direction = tf.position - transform.position;
		// Turns by at most 5 × deltaTime radians from this actor's forward, so the projectile
		// starts close to the actor's facing rather than aimed straight at the target.
		float speedRotate = 5f * Time.deltaTime;
		Vector3 newDir = Vector3.RotateTowards(transform.forward, direction, speedRotate, 0F);
		projectile.transform.rotation = Quaternion.LookRotation(newDir);

		if (isTransformer == false)
		{
			// Set Projectile position
			switch (Character.currWeapon.weaponType)
			{
				case WeaponType.Rifle:
					projectile.transform.position = Character.currWeapon.transform.position + transform.forward * 0.5f;
					break;
				case WeaponType.Crossbow:
					projectile.transform.position = Character.currWeapon.head.transform.position;
					break;
				case WeaponType.Staff:
					projectile.transform.position = Character.currWeapon.head.transform.position;
					break;
			}

			if (Character.currWeapon.shootFx != null)
			{
				StartCoroutine(DelayHideFxWeapon(Character.currWeapon.shootFx, 1f));
			}
		}
		else
		{
			// In Transformer mode, hand 1 fires from the right hand and any other value from the
			// left.
			if (hand == 1)
			{
				projectile.transform.position = Character.Model.rightHandTrans.position;
			}
			else
			{
				projectile.transform.position = Character.Model.leftHandTrans.position;
			}
		}

		ActionTargetInfo actionTargetInfo = new ActionTargetInfo();
		actionTargetInfo.self = this.gameObject;
		actionTargetInfo.targeted = targetedCharacter.gameObject;
		
		// =========== Shoot projectiles ==========
		projectile.GetComponent<BaseProjectile>().Init(actionTargetInfo);
		projectile.GetComponent<BaseProjectile>().normalHitInfo = hitInfo;

		// -1 means no weapon record is equipped. A record speed of 0 keeps the projectile's own
		// speed.
		if (Character.weaponEquippedId != -1)
		{
			ConfigWeaponRecord weaponRecord = SGConfigManager.configWeapon.GetWeaponByID(Character.weaponEquippedId);
			if (weaponRecord.projectileSpd != 0)
			{
				projectile.GetComponent<BaseProjectile>().speed = weaponRecord.projectileSpd;
			}
		}

		// Activated last so the projectile starts with its owner, target, hit info and speed
		// already set.
		projectile.SetActive(true);
	}
	
	/// <summary>
	/// Shows the muzzle effect for the given time, then hides it if the object still exists.
	/// </summary>
	private IEnumerator DelayHideFxWeapon(GameObject obj, float time)
	{
		obj.SetActive(true);
		yield return new WaitForSeconds(time);
		if (obj != null)
		{
			obj.SetActive(false);
		}
	}

	public bool CanDoNormalAttack()
	{
		// A normal attack is refused while a skill is queued or running, while the target is
		// reviving or airborne, or while this actor is reviving, airborne, knocked back, stunned,
		// dead or under Deafensing Blast. Otherwise it needs a targeted character.
		if (IsPerformingSkill || (targetObj != null && (targetCtrl.Character.IsRevive || targetCtrl.Character.IsAirborne) || (Character.IsRevive || Character.IsAirborne || Character.IsKnockback || Character.IsStunned || Character.IsDied || isDeafensingBlast)))
		{
			return false;
		}

		if (targetedCharacter != null)
		{
			return true;
		}

		return false;
	}

	public void StopNormalAttack(float fadeAnimDuration = 0)
	{
		IsAttacking = false;
		aniCtrl.ForceStopAttack(fadeAnimDuration);
		listInteracting.Clear();
	}

	public void ForceStopMoving()
	{
		navi.Stop();
	}

	public virtual void GetHit(HitInfo hitInfo)
	{
		// A hit is ignored entirely when dead, untargetable, during a replay, after the match
		// result exists, or when no hit info is passed.
		if (Character.IsDied || !Character.canBeTargeted || UltimateReplay.ReplayManager.IsReplaying || ManualSingletonMono<GameController>.Instance.HaveResultMatch() || hitInfo == null)
		{
			return;
		}

		// Read by the opponent's ShowResultCaption: a winner that was never hit gets the Perfect
		// caption.
		isGetHit = true;
		
		if (!hitInfo.isLavaDmg)
        {
			// Skill deflect dam
			if (IsDeflect)
            {
				AniCtrl.animator.SetTrigger("BlockGetHitTrigger");
				ManualSingletonMono<SGHUDTextManager>.Instance.AddText("       Blocked", transform, HUDTextType.Block, 0.7f);
				return;
			}
		}
		
		if (Character.Model != null)
        {
			Character.Model.GetHit();
		}
        
        #region BAT DAU NHAN SAT THUONG
        // Match totals are credited to the opposite side: damage taken by the Player counts toward
        // the Enemy's totals.
        if (hitInfo.damage > 0)
        {
	        if (hitInfo.isWeaponDmg)
	        {
		        if (gameObject.tag == "Player")
		        {
			        ManualSingletonMono<GameController>.Instance.totalDamageEnemy += hitInfo.damage;
		        }
		        else if (gameObject.tag == "Enemy")
		        {
			        ManualSingletonMono<GameController>.Instance.totalDamagePlayer += hitInfo.damage;
		        }
	        }
	        else if (hitInfo.isAbilityDmg)
	        {
		        if (gameObject.tag == "Player")
		        {
			        ManualSingletonMono<GameController>.Instance.totalDamageAbilityEnemy += hitInfo.damage;
		        }
		        else if (gameObject.tag == "Enemy")
		        {
			        ManualSingletonMono<GameController>.Instance.totalDamageAbilityPlayer += hitInfo.damage;
		        }
	        }
        }
        
        // HP before the hit, kept for Enrage's HP-lost calculation.
        int oldHp = Character.currentHP;

		int originHitInfoDamage = hitInfo.damage;
		
        // Lava damage skips all reductions and amplification. Reductions are applied in order with
        // rounding. Example: 200 weapon damage with reduceAtkDamage 25 gives 200 − round(50) =
        // 150. Meditate then halves with integer division, so 151 becomes 75.
        if (!hitInfo.isLavaDmg)
        {
	        //Apply end damage calculation here
			//ATK DAMAGE
			if (Character.totalAttr.reduceAtkDamage > 0 && hitInfo.isAbilityDmg == false)
			{
				hitInfo.damage -= (int) Math.Round(Character.totalAttr.reduceAtkDamage / 100 * hitInfo.damage);
			}

			if (targetObj != null && targetCtrl != null)
			{
				// Spell amplification comes from the attacker cached as targetCtrl, so it assumes
				// the current target is the one hitting.
				if (targetCtrl.Character.totalAttr.spellAmplification > 0 && hitInfo.isAbilityDmg == true)
				{
					hitInfo.damage += (int) Math.Round(targetCtrl.Character.totalAttr.spellAmplification / 100 * hitInfo.damage);
				}
			}

			//MAGIC DAMAGE
			if (Character.totalAttr.spellDamageResist > 0 && hitInfo.isAbilityDmg == true)
			{
				hitInfo.damage -= (int) Math.Round(Character.totalAttr.spellDamageResist / 100 * hitInfo.damage);
			}

			if (isMeditate)
			{
				hitInfo.damage = hitInfo.damage / 2;
			}
        }

        if (hitInfo.isCritDmg && targetObj != null)
        {
	        GameController.MainCamCtrl.Shakecamera(0.2f, 1.5f);
	        GameObject fx = Instantiate(coupDeGraceFx);
	        fx.transform.position = transform.position;
	        Vector3 direction = transform.position - targetObj.transform.position;
	        float speedRotate = 5f * Time.deltaTime;
	        Vector3 newDir = Vector3.RotateTowards(-transform.forward, direction, speedRotate, 0F);
	        fx.transform.rotation = Quaternion.LookRotation(newDir);
	        fx.SetActive(true);
	        Destroy(fx, 2f);
        }

        // The impact sound is played on the attacker's sound controller: its weapon type if it has
        // a weapon, otherwise the fist sound, except for Skeletons.
        if (!hitInfo.isAbilityDmg)
        {
	        if (targetObj != null)
	        {
		        WeaponItem target_weapon = targetCtrl.Character.currWeapon;
		        if (target_weapon != null)
		        {
			        targetCtrl.SfxCtrl.WeaponImpact(target_weapon.weaponType);
		        }
		        else if (targetObj.tag != "Skeleton")
		        {
			        targetCtrl.SfxCtrl.WeaponImpact(WeaponType.Fist);
		        }
	        }
        }

		//Intervention
		if (haveInterventionSkill && Character.currentHP - hitInfo.damage <= 1)
		{
			// The readiness check is made against r, the candidate Intervention skill itself.
			BaseSkill skill = Character.skills.Find(r => r.IsReady && SkillCooldownManager.Instance.CheckCanUseSkill(this, r) && r.id == 3020500 && IsSkillTargetInRange(r));
			if (skill != null)
			{
				IsImmuneEffect = true;
				minHPIntervention = 1;
				interventionReflect = 25;
				UseSkill(skill, targetObj, false);
			}
		}
	
        // While immune, a hit that would drop HP below minHPIntervention is not dealt. HP is held
        // at the floor and a share of the damage is stored as reflect. Example: 300 damage at 200
        // HP with floor 1 and reflect 25 sets reflectAtkDamage to 75 and HP to 1.
        if (IsImmuneEffect)
        {
	        if (Character.currentHP - hitInfo.damage < minHPIntervention)
	        {
		        Character.totalAttr.reflectAtkDamage = (int) ((interventionReflect/100) * hitInfo.damage);
		        if (Character.currentHP >= minHPIntervention)
		        {
			        Character.currentHP = minHPIntervention;
		        }
	        }
	        else
	        {
		        //Deal damage here
		        Character.currentHP -= hitInfo.damage;
	        }
        }
        else
        {
	        //Deal damage here
	        Character.currentHP -= hitInfo.damage;
        }

		int newHp = Character.currentHP;
		//Kaioken
		if (IsKaioken)
		{
			totalDamageKaioken += hitInfo.damage;
		}

		//Enrage															
		if (IsEnrage)
		{
			// Uses the HP actually lost, so a hit absorbed by the immunity floor counts only what
			// was removed.
			EnrageCaculate(oldHp - newHp);
		}

		//Entanling Claws
		if (IsEntanglingClaws)
		{
			// With speed already 0, no new root is started; this keeps the restored speed from
			// becoming 0.
			if (Character.MoveSpeed != 0)
			{
				StartCoroutine(EntanglingClaws(durationEntanglingClaws, Character.MoveSpeed));
			}
		}

		if (Character.currentHP <= 0)
		{
			//Check if owner can revive
			if (IsRevive)
			{
				// triggerRevive lets the revive coroutine start only once, even if more hits land
				// while HP is at or below 0.
				if (!triggerRevive)
				{
					triggerRevive = true;
					StartCoroutine(ReviveAction());
				}
			}
			else
			{
				if (!ManualSingletonMono<GameController>.Instance.isDemoAbility)
                {
					// Death actions run for this actor, for its parent if set, and for every clone
					// that is not already dead.
					DeathAction(this.gameObject);
					if (parentObj != null)
					{
						DeathAction(parentObj);
					}

					if (listCloneObjs.Count > 0)
					{
						for (int i = 0; i < listCloneObjs.Count; i++)
						{
							if (!listCloneObjs[i].GetComponent<BaseCharacter>().IsDied)
							{
								DeathAction(listCloneObjs[i]);
							}
						}
					}
				}
			}
		}
		else
		{
			// On-hit status effects apply only when the target survives the hit.
			if (hitInfo.statusEffectOnHit != null)
			{
				AddState(hitInfo.statusEffectOnHit);
			}
		}

		if (haveInnateSkill)
		{
			// Fury grows by damage as a fraction of this character's max HP. For example, 100
			// damage on 1000 max HP with a gain of 20 adds 2. The attacker's gain on the next
			// statement also divides by the victim's max HP.
			Character.totalAttr.furyPower += (float)hitInfo.damage / (float)Character.totalAttr.maxHP * SGConfigManager.configInnatePower.GetConfigById(0).receivedDamageGain;
		}

		if (hitInfo.selfCtrl != null && hitInfo.selfCtrl.haveInnateSkill)
		{
			hitInfo.selfCtrl.Character.totalAttr.furyPower += (float)hitInfo.damage / (float)Character.totalAttr.maxHP * SGConfigManager.configInnatePower.GetConfigById(0).damageDealGain;
		}

        // Damage events are raised only for hits that are not lava and only when the object name
        // has no "Clone"; ability damage raises its own event as well as the general one.
        if (!hitInfo.isLavaDmg && !gameObject.name.Contains("Clone"))
        {
	        if (OnGetAbilityDamage != null)
	        {
		        if (hitInfo.isAbilityDmg && (this.CompareTag("Player") || this.CompareTag("Enemy")))
		        {
			        OnGetAbilityDamage(hitInfo.damage, this.CompareTag("Player"));
		        }
	        }
	        if (OnGetDamage != null)
	        {
		        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
		        {
			        OnGetDamage(hitInfo.damage, this.CompareTag("Player"));
		        }
	        }
        }

        // Floating text appears only for positive damage. Ability damage wins over crit when both
        // are set.
        if (hitInfo.damage > 0)
        {
	        string text = (hitInfo.damage > 0) ? hitInfo.damage.ToString() : "Missed";
	        if (hitInfo.isAbilityDmg)
	        {
		        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(text, transform, HUDTextType.AbilityDamage, 0.7f);
	        }
	        else if (hitInfo.isCritDmg)
	        {
		        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(text, transform, HUDTextType.CriticalDamage, 0.7f);
	        }
	        else
	        {
		        ManualSingletonMono<SGHUDTextManager>.Instance.AddText(text, transform, HUDTextType.Damage, 0.7f);
	        }
        }
        
		if (haveChargeAndRushSkill)
		{
			Character.Model.SetBigdaddyColor(Character.currentHP, Character.totalAttr.maxHP);
		}
        #endregion
	}

	/// <summary>
	/// Runs the onDeath actions of the given object's BaseCharacter, with that object as self.
	/// </summary>
	protected void DeathAction(GameObject obj)
	{
		ActionTargetInfo actionTarget = new ActionTargetInfo();
		actionTarget.self = obj;
		GameController.ExecuteActions(obj.GetComponent<BaseCharacter>().onDeath, actionTarget, null);
	}

	/// <summary>
	/// The sound is delayed 0.05 s and skipped if the character died meanwhile.
	/// </summary>
	private IEnumerator GetHitSfx()
	{
		yield return new WaitForSeconds(0.05f);

		if (!Character.IsDied)
		{
			SfxCtrl.GetHitFront01(Character.characterId);
		}
	}

	//Skill effect
	//Entangling claw
	IEnumerator EntanglingClaws(float duration, float oldMoveSpeed)
	{
		Character.MoveSpeed = 0f;
		yield return new WaitForSeconds(duration);
		isEntanglingClaws = false;
		Character.MoveSpeed = oldMoveSpeed;
	}
	
	//Enrage
	public void EnrageCaculate(int HPLost)
	{
		float percentHPLostTmp = ((float)HPLost / (float)Character.totalAttr.maxHP) * 100;
		if (((float)Character.currentHP / (float)Character.totalAttr.maxHP) * 100 < percentMaxHP)
		{
			if (plusDamageStack)
			{
				enrageFxTemp = Instantiate(enrageFx);
				enrageFxTemp.transform.position = transform.position;
				enrageFxTemp.SetActive(true);
				Character.totalAttr.atkDamage += damageStack;
				plusDamageStack = false;	
			}
			Character.totalAttr.atkDamage += (percentHPLostTmp/percentHPLost)*percentDamageIncrease/100 * Character.totalAttr.atkDamage;
		}
		else
		{
			damageStack += (percentHPLostTmp/percentHPLost)*percentDamageIncrease/100 * Character.totalAttr.atkDamage;
		}
	}

	//DingDingDing
	//Get muticast
	public int DingDingDingCaculate()
	{
		int countDingDingDingLocal;
		if (ManualSingletonMono<GameController>.Instance.isDemoAbility)
		{
			countDingDingDingLocal = 2;
		}
		else
		{
			countDingDingDingLocal = 1;
		}
		
		float randomRate = (float) UnityEngine.Random.Range(0f, 1f);
		if (randomRate <= x4DingDingDing/100)
		{
			countDingDingDingLocal = 4;
		}
		else if (randomRate <= x3DingDingDing/100)
		{
			countDingDingDingLocal = 3;
		}
		else if (randomRate <= x2DingDingDing/100)
		{
			countDingDingDingLocal = 2;
		}

		if (countDingDingDingLocal >= 2)
		{
			ShowDingDingDing(countDingDingDingLocal);
		}
		countDingDingDing = countDingDingDingLocal;

		return countDingDingDing;
	}

	/// <summary>
	/// Enables each direct child named "DingDingDing" and puts the multicast label on its first
	/// child. Counts other than 2–4 leave the label unchanged.
	/// </summary>
	public void ShowDingDingDing(int multicast)
	{
		foreach (Transform child in transform)
		{
			if (child.name == "DingDingDing")
			{
				child.GetComponent<Canvas>().enabled = true;
				DingDingDingCard dingDingDingCard = child.GetChild(0).GetComponent<DingDingDingCard>();
				switch (multicast)
				{
					case 2:
						dingDingDingCard.multicast = "x2 MULTICAST";
						break;
					case 3:
						dingDingDingCard.multicast = "x3 MULTICAST";
						break;
					case 4:
						dingDingDingCard.multicast = "x4 MULTICAST";
						break;
				}

				child.GetChild(0).gameObject.SetActive(true);
			}
		}
	}
	// Revive action
	IEnumerator ReviveAction()
	{
		// Remove state
		for (int i = Character.listStatus.Count - 1; i >= 0; --i)
		{
			// RemoveState takes items out of the same list, so this loop walks backward through
			// it.
			RemoveState(Character.listStatus[i]);
		}
		// Stop all skills
		StopNormalAttack();
		// Both this actor and its opponent drop attacks and skills. The opponent is also made to
		// pick a fresh target while this one is reviving.
		StopAndClearAllSkill();
		Navigation.Stop();
		Character.IsRevive = IsRevive;


		GameObject enemy = null;
		if (gameObject.tag == "Player")
		{
			enemy = GameController.Instance.enemy.gameObject;
		}
		else
		{
			enemy = GameController.Instance.player.gameObject;
		}

		BaseController targetCtrl = enemy.GetComponent<BaseController>();
		targetCtrl.StopNormalAttack();
		targetCtrl.StopAndClearAllSkill();
		targetCtrl.targetObjOnNormalAttack = false;
		targetCtrl.FindNewTarget(false);
		
		// Reborn Fx
		yield return new WaitForSeconds(this.timeRevive - 1.0f);
		GameObject go = Instantiate(reincarnationFx);
		go.transform.position = transform.position;
		go.SetActive(true);
		Destroy(go, 2.0f);
		
		yield return new WaitForSeconds(1f);
		Character.currentHP = 0; //hack of magic number

		// With HP set to 0 just above, this heal leaves HP at HPRevive, capped at max HP. For
		// example, HPRevive 300 with max HP 1000 gives 300. The actor then resumes attacking.
		OnLifeSteal(HPRevive);

		IsRevive = Character.IsRevive = false;
		IsAttacking = true;
	}

	/// <summary>
	/// Outside demo mode this stops the actor, marks it dead and picks the match outcome. In
	/// fighter-switch mode, a dead Player with fighters left brings in the next fighter instead of
	/// ending the match. A result is shown only if the server has not already sent one.
	/// </summary>
	public virtual void OnDie()
	{
		if (!ManualSingletonMono<GameController>.Instance.isDemoAbility)
		{
			StopNormalAttack(0f);

			Character.IsDied = true;
			Character.MoveSpeed = 0f;

			ManualSingletonMono<GameController>.Instance.DropMapAnimation(false);
			Destroy(enrageFxTemp);
			Destroy(lifeStealFx);
			SfxCtrl.Dead(Character.characterId);

			if (ManualSingletonMono<GameController>.Instance.player.switchFighter)
			{
				if (tag == "Player")
				{
					if (ManualSingletonMono<GameController>.Instance.currentFighterRemain == 0)
					{
						if (!ManualSingletonMono<GameController>.Instance.receiveResultFromServer)
						{
							ManualSingletonMono<GameController>.Instance.ShowResultMatch(GameController.ResultMatch.None);
						}
					}
					else
					{
						ManualSingletonMono<GameController>.Instance.currentFighterRemain--;
						ManualSingletonMono<GameController>.Instance.SwitchFighter();
					}
				}
				else if (tag == "Enemy")
				{
					if (!ManualSingletonMono<GameController>.Instance.receiveResultFromServer)
					{
						ManualSingletonMono<GameController>.Instance.ShowResultMatch(GameController.ResultMatch.None);
					}
				}
			}
			else if (tag == "Player" || tag == "Enemy")
			{
				if (!ManualSingletonMono<GameController>.Instance.receiveResultFromServer)
				{
					ManualSingletonMono<GameController>.Instance.ShowResultMatch(GameController.ResultMatch.None);
				}

				// Skeleton disappear
				SkeletonOnDisappear();
				if (tag == "Player")
				{
					SkeletonOnStop("Enemy");
				}
				else if (tag == "Enemy")
				{
					SkeletonOnStop("Player");
				}

				// isShowResultCaption lets only the first death schedule the caption.
				if (!ManualSingletonMono<GameController>.Instance.isShowResultCaption)
				{
					ManualSingletonMono<GameController>.Instance.isShowResultCaption = true;
					StartCoroutine(ShowResultCaption());
				}
			}
		}
	}
	
	/// <summary>
	/// One second after death: a falling actor shows Ring Out. Otherwise it is Perfect if the
	/// opponent was never hit, and KO in every other case.
	/// </summary>
	private IEnumerator ShowResultCaption()
	{
		yield return new WaitForSeconds(1f);
		if (isFalling)
		{
			ManualSingletonMono<SGHUDTextManager>.Instance.AddText(I2.Loc.ScriptLocalization.UI_RING_OUT, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.RingOut, 5);
			ManualSingletonMono<GameController>.Instance.resultCaptionType = GameController.ResultCaptionType.RingOut;
		}
		else
		{
			BaseController targetCtrl = null;
			if (this.tag == "Player")
			{
				targetCtrl = ManualSingletonMono<GameController>.Instance.enemy;
			}
			else if (this.tag == "Enemy")
			{
				targetCtrl = ManualSingletonMono<GameController>.Instance.player;
			}

			if (targetCtrl != null && !targetCtrl.isGetHit)
			{
				ManualSingletonMono<SGHUDTextManager>.Instance.AddText(I2.Loc.ScriptLocalization.UI_PERFECT, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.Perfect, 5);
				ManualSingletonMono<GameController>.Instance.resultCaptionType = GameController.ResultCaptionType.Perfect;
			}
			else
			{
				ManualSingletonMono<SGHUDTextManager>.Instance.AddText(I2.Loc.ScriptLocalization.UI_KO, ManualSingletonMono<GameController>.Instance.resultCaption, HUDTextType.KO, 5);
				ManualSingletonMono<GameController>.Instance.resultCaptionType = GameController.ResultCaptionType.KO;
			}
		}
	}

	/// <summary>
	/// After the delay, shows the result locally if the game has not ended, and marks that it was
	/// not received from the server.
	/// </summary>
	private IEnumerator ShowResultFromClient(float time)
	{
		yield return new WaitForSeconds(time);
		
		if (!ManualSingletonMono<GameController>.Instance.isEndGame)
		{
			ManualSingletonMono<GameController>.Instance.receiveResultFromServer = false;
			ManualSingletonMono<GameController>.Instance.ShowResultMatch(GameController.ResultMatch.None);
		}
	}

	/// <summary>
	/// Marks every Skeleton owned by this actor's tag to disappear.
	/// </summary>
	private void SkeletonOnDisappear()
	{
		GameObject[] skeletons = GameObject.FindGameObjectsWithTag("Skeleton");
		foreach (GameObject skeleton in skeletons)
		{
			BaseController bCtrl = skeleton.GetComponent<BaseController>();
			if (bCtrl.tagOwner.Equals(this.tag))
			{
				bCtrl.Character.IsDisappear = true;
			}
		}
	}
    /// <summary>
    /// Stops the navigation of every Skeleton whose owner tag matches the argument.
    /// </summary>
    private void SkeletonOnStop(string tag)
    {
		GameObject[] skeletons = GameObject.FindGameObjectsWithTag("Skeleton");
		foreach (GameObject skeleton in skeletons)
		{
			BaseController bCtrl = skeleton.GetComponent<BaseController>();
			if (bCtrl.tagOwner.Equals(tag))
			{
				bCtrl.Navigation.Stop();
			}
		}
	}

	/// <summary>
	/// Heals up to max HP. Healing events fire only for Player or Enemy objects whose name has no
	/// "Clone" and that can be targeted. The pooled heal effect is returned to the pool after 1 s.
	/// </summary>
	public virtual void OnLifeSteal(int lifeAbsorb)
	{
		if (Character.IsDied)
		{
			return;
		}

		Character.currentHP += lifeAbsorb;
		if (Character.currentHP > Character.totalAttr.maxHP)
		{
			Character.currentHP = Character.totalAttr.maxHP;
		}

		if (lifeAbsorb > 0)
		{
			if (OnGetHeal != null)
			{
				if (this.CompareTag("Player") || this.CompareTag("Enemy"))
				{
					if (!gameObject.name.Contains("Clone") && Character.canBeTargeted)
					{
						OnGetHeal(lifeAbsorb, this.CompareTag("Player"));
					}
				}
			}
			
			GameObject objFeast = ADPoolManager.instance.GetPooledObject("Feast");
			objFeast.transform.position = transform.position;
			objFeast.SetActive(true);
			ADPoolManager.instance.InactiveAfterFunc(objFeast, 1f);
			ManualSingletonMono<SGHUDTextManager>.Instance.AddText("+" + lifeAbsorb.ToString(), transform, HUDTextType.Heal, 0.7f);
		}
	}

	#region Add/Remove State
	/// <summary>
	/// Returns false only when the maxStack limit is reached, for example a third copy with
	/// maxStack 2. When the actor is immune or deflecting, the effect is not added but true is
	/// still returned, except for id 11, which is added anyway.
	/// </summary>
	public bool AddState(BaseStatusEffect state)
	{
		if (state.maxStack > 0)
		{
			int stackCounted = 0;
			foreach (var t in Character.listStatus)
			{
				if (t.id == state.id)
				{
					stackCounted++;
				}
			}
		
			if (stackCounted >= state.maxStack)
			{
				return false;
			}
		}
		
		if ((!isImmuneEffect && !isDeflect) || state.id == 11)
		{
			// A new instance is stored, not the shared asset passed in.
			Character.listStatus.Add(BaseStatusEffect.CreateInstance(state, this));
		}

		return true;
	}

	/// <summary>
	/// Removes only the first entry with the same id. Its action is stopped before the instance is
	/// destroyed.
	/// </summary>
	public bool RemoveState(BaseStatusEffect state)
	{
		int removeIndex = -1;
		for (int i = 0; i < Character.listStatus.Count; i++)
		{
			if (Character.listStatus[i].id == state.id)
			{
				removeIndex = i;
				break;
			}
		}
		
		if (removeIndex >= 0)
		{
			Character.listStatus[removeIndex].actionInstance.StopEffect();

			Destroy(Character.listStatus[removeIndex]);
			Character.listStatus.RemoveAt(removeIndex);
			return true;
		}
		
		return false;
	}
	#endregion

	protected void UpdateStatusEffects()
	{
		// An UpdateEffect that returns true means the effect has ended. Walking backward keeps
		// indexes valid while entries are removed.
		for (int i = Character.listStatus.Count - 1; i >= 0; --i)
		{
			if (Character.listStatus[i].UpdateEffect(this.gameObject))
			{
				Destroy(Character.listStatus[i]);
				Character.listStatus.RemoveAt(i);
			}
		}
	}

	#region EVENT DELEGATE FUNCTION
	private void OnRevived(bool isRevived)
	{
		// Reads targetCtrl, so it needs a cached target. The target's Fervor attack speed and
		// count are reset, while this actor's own animation speed is refreshed.
		if (targetCtrl.IsFervor)
		{
			targetCtrl.Character.totalAttr.atkSpeed = targetCtrl.Character.originalAtkSpeed;
			targetCtrl.currentCount = 0;
			aniCtrl.SetAtkSpeedAnim(Character.totalAttr.atkSpeed);
		}
	}

	/// <summary>
	/// Clearing targetObjOnNormalAttack lets FindNewTarget switch to the closest enemy.
	/// </summary>
	public void ForceResetTarget()
	{
		targetObjOnNormalAttack = false;
        FindNewTarget(false);
    }

	private void OnPetrifyed(bool isPetrifyed)
	{
		if (isPetrifyed)
		{

		}
		else
		{

		}
	}

	private void OnRooted(bool isRooted)
	{
		if (isRooted)
		{
			ForceResetTarget();
		}
		else
		{

		}
	}

	private void OnStunned(bool isStunned) 
	{
		if (isStunned)
		{
			StopAndClearAllSkill();
			StopNormalAttack();
			ForceResetTarget();
        }
		else
		{

		}
	}

	private void OnSlowed(bool isSlowed)
	{

	}

	private void OnKnockback(bool isKnockbacked)
	{
		if (isKnockbacked)
		{
			StopAndClearAllSkill();
		    StopNormalAttack(0f);
			ForceResetTarget();
		}
		else
		{

		}
	}

	private void OnAirborne(bool isAirborned)
	{
		if (isAirborned)
		{
			StopAndClearAllSkill();
			StopNormalAttack();
			ForceResetTarget();

			// The upward impulse is 600 × the value of the status with id 5. Without that status
			// the value is 0 and no force is applied.
			this.GetComponent<Rigidbody>().AddForce(new Vector3(0, GetValueOfStatusEffect(5) * 600, 0), ForceMode.Impulse);
		}
		else
		{

		}
	}
	private void OnSheathBack(bool isSheathBack) 
	{
		if (isSheathBack)
		{
			
		}
	}

	private void OnUnsheathBack(bool isUnsheathBack)
    {
        if (isUnsheathBack)
        {
	        
        }
    }
	#endregion

	/// <summary>
	/// If several statuses share the id, the last one's value wins; 0 if there is none.
	/// </summary>
	protected float GetValueOfStatusEffect(int id) 
	{
		float value = 0;
		for (int i = 0; i < Character.listStatus.Count; i++) 
		{ 
			if (Character.listStatus[i].id == id)
			{
				value = Character.listStatus[i].value;
			}
		}

		return value;
	}

	//The AOE select process (For select location for using AOE skill)
	public void SubmitAOETarget(Vector3 pos)
	{
		if( AOESkill == null || !InAOESelectMode )
		{
			Debug.LogError("Call to SubmitAOETarget() when Actor was not expecting it");
			return;
		}

		if (aoeDummyTr == null)
		{
			GameObject dummy = new GameObject("HELPER_AOE_DUMMY_" + AOESkill.displayName);
			aoeDummyTr = dummy.transform;
		}

		aoeDummyTr.position = pos;

		InAOESelectMode = false;
		nextSkill = AOESkill;
		nextSkillTarget = aoeDummyTr.gameObject;
		nextSkillLocation = pos;
		nextSkillMaxDistance = nextSkill.castRange;
		nextSkillMaxDistance = (nextSkillMaxDistance * nextSkillMaxDistance);
	}

	public void CancelAOETargeting()
	{
		AOESkill = null;
		InAOESelectMode = false;
	}

	//Use skill functions
	public void UseSkill(BaseSkill skill, GameObject target, bool setAsAutoQueueSkill = false)
	{
		if( skill.targetMech == BaseSkill.TargetingMechanic.AroundLocation )
		{
			//Set us into select mode
			InAOESelectMode = true;
			nextSkill = null;
			autoSkill = null;
			nextSkillTarget = null;
			autoSkillTarget = null;
			AOESkill = skill;
		}
		else
		{
			//See if it's a skill targeting a target, and if so see if it's valid
			if (skill.targetMech == BaseSkill.TargetingMechanic.AtTargeted ||
				skill.targetMech == BaseSkill.TargetingMechanic.AroundTargeted)
			{
				//See if the target is correct, based on the valid targets mask
				if( skill.validTargetsMask != ActorType.None && skill.targetMech != BaseSkill.TargetingMechanic.AroundTargeted)
				{
					if( skill.IsValidTarget(target) )
					{
						//It's valid, set it to be queued
						if( setAsAutoQueueSkill )
						{
							autoSkill = skill;
							autoSkillTarget = target;
						}

						nextSkill = skill;
						nextSkillTarget = target;
						if (target == null)
						{
							nextSkillLocation = transform.position;
						}
						else
						{
							nextSkillLocation = target.transform.position;
						}
						nextSkillMaxDistance = nextSkill.castRange;
						nextSkillMaxDistance = (nextSkillMaxDistance * nextSkillMaxDistance);
						nextSkill.gameObject.SetActive(true);
					}
					else
					{
						//Otherwise, just clear the queued skill, it's done.
						nextSkill = null;
						autoSkill = null;
						nextSkillTarget = null;
						autoSkillTarget = null;
						
						InAOESelectMode = false;
						AOESkill = null;
					}

					//In either case, we're done, return.
					if (!skill.canMoveInCasting)
					{
						ForceStopMoving();
					}
					return;
				}
			}

			//The skill does not have a specific target, so we're ok
			if( setAsAutoQueueSkill )
			{
				autoSkill = skill;
				autoSkillTarget = target;
			}

			nextSkill = skill;
			if (skill.targetMech == BaseSkill.TargetingMechanic.AroundOwner)
			{
				nextSkillTarget = null;
				nextSkillLocation = transform.position;
			}
			else
			{
				nextSkillTarget = target;
				// This location is a placeholder; Update overwrites it from the target's position,
				// or from this actor's position, before using it.
				nextSkillLocation = Vector3.zero;
			}
			
			if( skill.validTargetsMask == 0 || ( (int )( ActorType.Self & skill.validTargetsMask )) != 0 )
			{
				nextSkillTarget = ( ( int )( ActorType.Self & skill.validTargetsMask ) ) != 0 ? this.gameObject : null;
				nextSkillLocation = this.transform.position;
				nextSkillMaxDistance = 0;
			}
			else
			{
				nextSkillMaxDistance = nextSkill.castRange;
				nextSkillMaxDistance = (nextSkillMaxDistance * nextSkillMaxDistance);
			}
		}
			
		// Dung lai khi skill chua lap is canMoveInCasting bang false
		if (!skill.canMoveInCasting)
		{
			ForceStopMoving();
		}
	}

	/// <summary>
	/// Clears the queue only when the queued skill is aimed at the given object; passing null
	/// clears an untargeted queue.
	/// </summary>
	public void ClearQueuedSkill( GameObject ifTargeted )
	{
		if( nextSkillTarget != ifTargeted )
		{
			return;
		}

		CancelAOETargeting();

		nextSkill = null;
		autoSkill = null;
		nextSkillTarget = null;
		autoSkillTarget = null;
	}

	public void ClearQueuedSkill()
	{
		CancelAOETargeting();
		
		nextSkill = null;
		autoSkill = null;
		nextSkillTarget = null;
		autoSkillTarget = null;
	}

	/// <summary>
	/// Stops the current skill only if it can be interrupted. autoSkill and autoSkillTarget are
	/// left as they are.
	/// </summary>
	public void StopAndClearAllSkill()
	{
		CancelAOETargeting();

		if( currSkill != null && currSkill.canBeInterrupted )
		{
			currSkill.Stop();
		}

		currSkill = null;
		nextSkill = null;
		nextSkillTarget = null;
	}

	/// <summary>
	/// True while a skill is either queued or running, which CanDoNormalAttack uses to block
	/// attacks.
	/// </summary>
	public bool IsPerformingSkill
	{
		get
		{
			return nextSkill != null || currSkill != null;
		}
	}

	public bool IsCasting
	{
		get
		{
			return currSkill == null ? false : currSkill.IsCasting;
		}
	}

	public bool IsPerforming
	{
		get
		{
			return currSkill == null ? false : currSkill.IsPerforming;
		}
	}
	#endregion

	//Skill slot functions
	protected bool SetSkillSlot(int slot, GameObject skillPrefab)
	{
		if (slot < 0 || slot >= skillSlots.Count)
		{
			ClearSkillSlot(slot);
			return false;
		}

		BaseSkill skill = Character.GetSkill(skillPrefab, true);
		return SetSkillSlot(slot, skill);
	}

	private bool SetSkillSlot(int slot, BaseSkill skill)
	{
		if (slot < 0 || slot >= skillSlots.Count)
		{
			ClearSkillSlot(slot);
			return false;
		}

		// After assigning, any other slot holding a skill with the same id is removed. Walking
		// backward keeps the loop correct, but every later slot shifts down by one index.
		skillSlots[slot].SetAsSkill(skill);

		// Check duplicate
		for (int i = skillSlots.Count - 1; i >= 0; --i)
		{
			if (skillSlots[i].Skill == null)
			{
				continue;
			}

			if (i != slot && skill != null && skillSlots[i].Skill != null && skillSlots[i].Skill.id == skill.id)
			{
				Debug.LogErrorFormat("Had Skill same ID = {0}, name = {1} => Removed it", skill.id, skill.displayName);
				ClearSkillSlot(i);
			}
		}

		return true;
	}

	/// <summary>
	/// Removes the slot from the list entirely rather than leaving it empty.
	/// </summary>
	private void ClearSkillSlot(int slot)
	{
		if (slot < 0 || slot >= skillSlots.Count)
		{
			return;
		}

		skillSlots[slot].Clear();
		skillSlots.RemoveAt(slot);
	}

	private SkillSlot GetSkillSlot(int slot)
	{
		if (slot < 0 || slot >= skillSlots.Count)
		{
			return null;
		}

		return skillSlots[slot];
	}

	public void UseSkillSlot(int slot, GameObject target)
	{
		if (slot < 0 || slot >= skillSlots.Count)
		{
			return;
		}

		if (skillSlots[slot].IsSkill)
		{
			UseSkill(skillSlots[slot].Skill, target, false);
		}
	}

	public void UpdateSkillSlot()
	{
		for (int i = 0; i < skillSlots.Count; i++)
		{
			skillSlots[i].Update();
		}
	}
	#region ATTACK, GET HIT, and ON DIE FUNCTIONS
	/// <summary>
	/// Casts from 0.1 above the feet straight down with no distance limit, so any collider anywhere
	/// below counts as floor.
	/// </summary>
	public bool IsOnFloor()
	{
		bool returnBool = false;
		RaycastHit hit;
		if (Physics.Raycast(transform.position + new Vector3(0, 0.1f, 0), -Vector3.up, out hit))
		{
			if (hit.collider.gameObject != null)
			{
				returnBool = true;
			}
		}

		return returnBool;
	}
	/// <summary>
	/// The sphere is swept from 1000 units above pos down 2000 units, which covers a vertical
	/// column of ±1000 around pos. Returns null when nothing is hit, and a possibly empty list of
	/// live, targetable enemies otherwise; each object is listed once.
	/// </summary>
	public virtual List<GameObject> FindTargetsAround(Vector3 pos, float radius)
	{
		pos.y += 1000;
		RaycastHit[] hits = Physics.SphereCastAll(pos, radius, Vector3.down, 2000);

		if (hits.Length > 0)
		{
			List<GameObject> enemies = new List<GameObject>();
			for (int i = 0; i < hits.Length; i++)
			{
				if (IsEnemy(hits[i].collider) == true)
				{
					BaseCharacter character = hits[i].collider.GetComponent<BaseCharacter>();
					if (!enemies.Contains(hits[i].collider.gameObject) && character.canBeTargeted == true && character.IsRevive == false && character.IsDied == false)
					{
						enemies.Add(hits[i].collider.gameObject);
					}
				}
			}

			return enemies;
		}

		return null;
	}
	
	/// <summary>
	/// Searches within 40 units. A hostile large Skeleton at level 6 or higher is preferred (the
	/// last one found wins); otherwise the closest enemy is taken, unless targetObjOnNormalAttack
	/// holds the current target. Attack speed and its counter reset on any call not made from a
	/// skill, and from a skill only when the target changed.
	/// </summary>
	public virtual void FindNewTarget(bool callFromSkill = false)
	{
		GameObject oldTarget = null;
		if (callFromSkill)
		{
			if (TargetInteract != null)
			{
				oldTarget = TargetInteract.gameObject;
			}
		}
		List<GameObject> enemies = FindTargetsAround(transform.position, 40f);
		if (enemies != null && enemies.Count > 0)
		{
			int indexSkeleton = -1;
			float closestDistance = Vector3.Distance(gameObject.transform.position, enemies[0].transform.position);
			int closestIndex = 0;

			for (int i = 0; i < enemies.Count; i++)
			{
				if (Vector3.Distance(gameObject.transform.position, enemies[i].transform.position) < closestDistance)
				{
					closestIndex = i;
					closestDistance = Vector3.Distance(gameObject.transform.position, enemies[i].transform.position);
				}

				if (enemies[i].tag == "Skeleton")
				{
					MinionController minion = enemies[i].GetComponent<MinionController>();
					if (minion != null && minion.tag != gameObject.tag && minion.minionType == MinionController.MinionType.Big && minion.level >= 6)
					{
						indexSkeleton = i;
					}
				}
			}

			if (indexSkeleton != -1)
			{
				TargetInteract = enemies[indexSkeleton].GetComponent<Interactable>();
				TargetObj = enemies[indexSkeleton];
				// Feast bonus is a percentage of the new target's max HP. For example, 10% of 2000
				// gives 200.
				damageFeastIncrease = (int)((percentDamageFeastIncrease / 100) * targetCtrl.Character.totalAttr.maxHP);
			}
			else if (targetObjOnNormalAttack == false)
			{
				TargetInteract = enemies[closestIndex].GetComponent<Interactable>();
				TargetObj = enemies[closestIndex];
				damageFeastIncrease = (int)((percentDamageFeastIncrease / 100) * targetCtrl.Character.totalAttr.maxHP);
			}
		}
		else
		{
			return;
		}

		if (callFromSkill)
		{
			if (TargetInteract != null && 
				oldTarget != TargetInteract.gameObject)
			{
				Character.totalAttr.atkSpeed = Character.originalAtkSpeed;
				currentCount = 0;
				aniCtrl.SetAtkSpeedAnim(Character.totalAttr.atkSpeed);
			}
		}
		else
		{
			Character.totalAttr.atkSpeed = Character.originalAtkSpeed;
			currentCount = 0;
			aniCtrl.SetAtkSpeedAnim(Character.totalAttr.atkSpeed);
		}
	}
	
	/// <summary>
	/// Returns the first enemy that is not a Skeleton in the order the cast found it, which is not
	/// necessarily the closest. If all are Skeletons, the closest one is returned. With no enemy
	/// found, the current target is kept.
	/// </summary>
	public virtual GameObject FindTargetDeflect(float radius)
	{
		List<GameObject> enemies = FindTargetsAround(transform.position, radius);
		if (enemies != null && enemies.Count > 0)
		{ 
			float closestDistance = Vector3.Distance(gameObject.transform.position, enemies[0].transform.position);
			int closestIndex = 0;

			for (int i = 0; i < enemies.Count; i++)
			{
				if (enemies[i].gameObject.tag != "Skeleton")
				{
					return enemies[i].gameObject;
				}

				if (Vector3.Distance(gameObject.transform.position, enemies[i].transform.position) < closestDistance)
				{
					closestIndex = i;
					closestDistance = Vector3.Distance(gameObject.transform.position, enemies[i].transform.position);
				}
			}

			return enemies[closestIndex].gameObject;
		}

		return targetObj;
	}

	/// <summary>
	/// An enemy is a Player, an Enemy, or a Skeleton owned by another tag, and also has a tag
	/// different from this object's.
	/// </summary>
	private bool IsEnemy(Collider collider)
	{
		if (collider.tag == "Player" || collider.tag == "Enemy" || (collider.tag == "Skeleton" && collider.GetComponent<BaseController>().tagOwner != this.gameObject.tag))
		{
			if (collider.gameObject != this.gameObject && collider.gameObject.tag != this.gameObject.tag)
			{
				return true;
			}
		}

		return false;
	}
	private void OnTriggerEnter(Collider collider)
	{
		if (IsEnemy(collider) == true)
		{
			if (IsChargeAndRush)
			{
				if (listTargetChargeAndRush.Contains(collider.gameObject) == false)
				{
					listTargetChargeAndRush.Add(collider.gameObject);
				}
			}
		}
	}

	private void OnTriggerExit(Collider collider)
	{
	}

	/// <summary>
	/// While the flag stays set, deals 10% of max HP as lava damage each tick. For example, 1000
	/// max HP takes 100 per second at time 1.0. Lava damage skips deflect and every reduction in
	/// GetHit.
	/// </summary>
	IEnumerator Burn(float time)
	{
		while (isBurnInGroundOnFire)
		{
			float percentHp = 10;
			int dam = (int)((percentHp / 100) * Character.totalAttr.maxHP);
			HitInfo hitInfo = new HitInfo();
			hitInfo.damage = dam;
			hitInfo.isLavaDmg = true;
			GetHit(hitInfo);

			yield return new WaitForSeconds(time);
		}
	}

	public void StopBurn()
	{
		if (burnCoroutine != null)
		{
			StopCoroutine(burnCoroutine);
		}
	}
	#endregion
	#region PROHIBITED FUNCTIONS
	/// <summary>
	/// True when any filled slot holds an innate skill.
	/// </summary>
	protected bool HasInnate()
	{
		return skillSlots.Exists(x => x.Skill != null && x.Skill.targetType == AbilityTargetType.Innate);
	}

	/// <summary>
	/// Starts the cooldown first, finds a target if there is none, then fires the skill at this
	/// actor's own position.
	/// </summary>
	public void ForceSkillStartCooldown(BaseSkill skill)
	{
		skill.ForceStartCooldown();
		if (TargetObj == null)
		{
			FindNewTarget(false);
		}
		skill.Use(gameObject, skill.FindTargetsAround(gameObject.transform.position, TargetObj), gameObject.transform.position);
	}

	public void ForceSkillCooldownDone(BaseSkill skill)
	{
		skill.SetCooldownDone();
	}

	/// <summary>
	/// Sets the queued skill alone; target, location and max distance keep their previous values.
	/// </summary>
	public void SetNextSkill(BaseSkill skill)
	{
		nextSkill = skill;
	}
	#endregion
	[SerializeField] protected bool isAttacking;
	protected bool isImmuneEffect;
	[HideInInspector] public float interventionReflect;
	protected bool isRevive;
	protected bool triggerRevive;
	/// <summary>
	/// Health restored when a revive finishes.
	/// </summary>
	[HideInInspector] public int HPRevive;
	/// <summary>
	/// Seconds the revive lasts; the reincarnation effect is shown one second before the end.
	/// </summary>
	[HideInInspector] public float timeRevive;
	protected bool isEnrage;
	[HideInInspector] public float percentHPLost;
	[HideInInspector] public float percentDamageIncrease;
	[HideInInspector] public float percentHPSteal;
	/// <summary>
	/// HP percentage below which Enrage applies its bonus directly instead of banking it into
	/// damageStack.
	/// </summary>
	[HideInInspector] public float percentMaxHP;
	/// <summary>
	/// Attack damage banked while above the Enrage threshold and added once when the threshold is
	/// crossed.
	/// </summary>
	[HideInInspector] public float damageStack;
	protected bool isFervor;
	[HideInInspector] public float percentAttackSpeedIncrease;
	[HideInInspector] public int maxCount;
	/// <summary>
	/// HP floor that the immunity branch of GetHit holds the character at.
	/// </summary>
	[HideInInspector] public int minHPIntervention;
	[HideInInspector] public int currentCount;
	protected bool isKaioken;
	[HideInInspector] public int totalDamageKaioken;
	protected bool isEntanglingClaws;
	[HideInInspector] public float durationEntanglingClaws;
	protected bool isFeast;
	[HideInInspector] public int damageFeastIncrease;
	[HideInInspector] public float percentDamageFeastIncrease;
	protected bool isCoupDeGrace;
	protected bool haveInterventionSkill;
	protected bool isNormalPunch;
	[HideInInspector] public bool triggerKnockBack;
	[HideInInspector] public float distanceKnockBack;
	protected Vector3 posEndKnockBack;
	[HideInInspector] public int normalPunchActionTrigger;
	[HideInInspector] public float percentDamageWeaponNormalPunch;
	[HideInInspector] public BaseStatusEffect statusEffectNormalPunch;
	[HideInInspector] public GameObject effectNormalPunch;
	[HideInInspector] public GameObject effectNormalPunchChannel;
	[HideInInspector] public AudioClip soundNormalPunch;
	/// <summary>
	/// Set by other code; CheckFalling consumes it once to test whether the floor has dropped away.
	/// </summary>
	[HideInInspector] public bool isMapDrop;
	[HideInInspector] public bool inited;
	// Geisha
	protected bool isMeditate;
	protected bool isSlowTime;
	[HideInInspector] public float slowProjectile;
	protected bool isDeflect;
	[HideInInspector] public float deflectDamageDeal;
	// Sid Warden
	protected bool isLivingShadow;
	[HideInInspector] public float damageDealLivingShadow;
	[HideInInspector] public GameObject fxCastLivingShadow;
	protected bool isDingDingDing;
	[HideInInspector] public float x2DingDingDing;
	[HideInInspector] public float x3DingDingDing;
	[HideInInspector] public float x4DingDingDing;
	// Big Daddy
	protected bool isDividedWeStand;
	[HideInInspector] public float percentDividedWeStand;
	protected bool isDeafensingBlast;
	protected Vector3 posEndDeafensingBlast;
	protected bool isRagingBlast;
	protected bool isMonsoon;
	protected bool isTransformer;
	protected bool isDashedByTransformer;
	[HideInInspector] public float distancePushbackByTransformer;
	[HideInInspector] public float splashDamageRadius;
	protected Vector3 posEndTransformer;
	// Grokug
	protected bool isTrueForm;
	protected bool isAlphaStrike;
	[HideInInspector] public bool startChangeCard;
	[HideInInspector] public bool stopChangeCard;
	[HideInInspector] public bool hideChangeCard;
	[HideInInspector] public bool isPickASpellYellowCard;
	[HideInInspector] public bool isPickASpellRedCard;
	[HideInInspector] public bool isPickASpellBlueCard;
	[HideInInspector] public BaseStatusEffect statusEffectYellowCard;
	[HideInInspector] public GameObject effectHitYellowCard;
	[HideInInspector] public AudioClip soundHitYellowCard;
	[HideInInspector] public HitInfo hitInfoBackup;
	[HideInInspector] public BaseStatusEffect statusEffectRedCard;
	[HideInInspector] public GameObject effectHitRedCard;
	[HideInInspector] public AudioClip soundHitRedCard;
	[HideInInspector] public int damageRedCard;
	[HideInInspector] public float radiusEffectRedCard;
	[HideInInspector] public GameObject effectHitBlueCard;
	[HideInInspector] public AudioClip soundHitBlueCard;
	[HideInInspector] public int damageBlueCard;
	[HideInInspector] public int healBlueCard;
	// Artemis
	protected bool readySkill;
	protected bool isChargeAndRush;
	[HideInInspector] public bool haveChargeAndRushSkill;
	/// <summary>
	/// Normal pushback distance; ForcePushback uses it when no distance is given.
	/// </summary>
	[HideInInspector] public float pushBackDistance;
	[HideInInspector] public bool triggerPushBack;
	[HideInInspector] public bool criticalPushBack;
	[HideInInspector] public bool criticalPushBackInAtkState;
	protected Vector3 posEndPushBack;
	protected float blockDamageTime;
	protected bool canShowBlockDamage = true;
	protected float blockDamageInterval = 0.3f;
	
	/// <summary>
	/// Compared directly with a squared distance in IsTargetInRange, so it is a squared range.
	/// </summary>
	[HideInInspector] public float interactDistanceMin;
	[HideInInspector] public bool inRange;
	[HideInInspector] public bool haveInnateSkill;
	// Ground on fire
	[HideInInspector] public bool triggerBurn = true;
	[HideInInspector] public bool isBurnInGroundOnFire;
	[HideInInspector] public Coroutine burnCoroutine;
	
	[HideInInspector] public bool isForceInjured;
	
	[Header("<====Animations====>")]
	public AnimTriggerInfo[] animReadyPhaseInfo;
	protected bool isFalling;
	protected bool isGetHit;
	/// <summary>
	/// Current opponent object; its controller is cached in targetCtrl by the TargetObj setter.
	/// </summary>
	protected GameObject targetObj;
	[HideInInspector] public BaseController targetCtrl;
	[HideInInspector] public GameObject parentObj;
	
	[Header("<====Effect====>")]
	public GameObject coupDeGraceFx;
	public GameObject coupDeGraceCastFx;
	[HideInInspector] public GameObject reincarnationFx;
	[HideInInspector] public GameObject fevorFx;
	[HideInInspector] public GameObject enrageFx;
	[HideInInspector] public GameObject lifeStealFx;
	[HideInInspector] public GameObject dingDingDingFx;
	protected GameObject enrageFxTemp;
	
	[Header("<====Test Functions====>")]
	public bool allowNormalAttack = true;
	public bool allowUseSkill = true;
	[HideInInspector] public List<GameObject> listLivingShadowObjs = new List<GameObject>();
	[HideInInspector] public List<GameObject> listCloneObjs = new List<GameObject>();
	/// <summary>
	/// When true, FindNewTarget keeps the current target unless a qualifying large Skeleton is
	/// found.
	/// </summary>
	[HideInInspector] public bool targetObjOnNormalAttack;
	// Stop move
	[HideInInspector] public bool canMove = true;
	/// <summary>
	/// Owner tag for summoned Skeletons, compared with fighter tags in IsEnemy and the Skeleton
	/// helpers.
	/// </summary>
	[HideInInspector] public string tagOwner = string.Empty;

	protected bool isForcingPusback;
	protected float forcingPushbackDistance;
	
	protected BaseNaviCharacter navi;
	protected BaseCharacter _character;
	protected CharacterAnimCtrl aniCtrl;
	protected SfxCharacterController sfxCtrl;
	protected IKHands ikHands;

	/// <summary>
	/// The int is the amount and the bool is true when this object is tagged Player.
	/// </summary>
	public System.Action<int, bool> OnGetAbilityDamage;
	public System.Action<int, bool> OnGetDamage;
	public System.Action<int, bool> OnGetHeal;
	public System.Action<BaseController, BaseSkill> OnStartUseSkill;
	
	private Interactable _targetInteract;
	/// <summary>
	/// Skill re-queued after each use in Update until the queue is cleared.
	/// </summary>
	private BaseSkill autoSkill;
	private GameObject autoSkillTarget;

	protected Transform _tr;
	private Transform aoeDummyTr;

	public float CooldownPointCurrent;
	public float CooldownPointMax;

	/// <summary>
	/// Refills by one point per second of frame time up to the maximum. For example, a maximum of 3
	/// is reached 3 s after reaching zero.
	/// </summary>
	protected void UpdateCooldownPoint()
	{
		if (CooldownPointCurrent < CooldownPointMax)
		{
			CooldownPointCurrent += Time.deltaTime;
			CooldownPointCurrent = Mathf.Min(CooldownPointCurrent, CooldownPointMax);
		}
	}

	public void OnStatusStop(StatusEffectAction action)
	{

	}
}
