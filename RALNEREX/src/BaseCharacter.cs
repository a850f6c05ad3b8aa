/*
 * Holds one combat character's state: its visible model, actor class, skills, weapon and
 * equipment, status flags, combined stats with a power rating, and its replay recording. Awake
 * resolves the controller and the model, builds the actor class from characterId and adds the
 * controller's starting skills. Start then attaches a weapon and computes totalAttr, because the
 * stats read the attached weapon. Each status flag property raises its paired Action only when the
 * value changes. During replay, OnReplaySerialize writes a fixed sequence of values each frame and
 * OnReplayDeserialize reads them back in the same order into last/target pairs, which
 * OnReplayUpdate interpolates between.
 */
using UnityEngine;
using UnityEngine.AI;
using System;
using System.Collections.Generic;
using I2.Loc;
using UltimateReplay;
using System.Linq;

/// <summary>
/// Unity adds a BaseController when this component is added, which the Controller getter and Awake
/// depend on.
/// </summary>
[RequireComponent(typeof(BaseController))]
public class BaseCharacter : Interactable
{
    /// <summary>
    /// Invoked once at the end of Start, after the weapon is attached and totalAttr has been
    /// computed.
    /// </summary>
    public Action OnInitItemComplete;
    /// <summary>
    /// Several methods (the MoveSpeed setter, RemoveWeapon, RemoveSkill and the replay writer) read
    /// this field directly rather than through Controller, so they depend on Awake having assigned
    /// it first.
    /// </summary>
    private BaseController controller;
    /// <summary>
    /// Lazily fetches the BaseController on first access, so it also works when called before Awake
    /// has run.
    /// </summary>
    public BaseController Controller
    {
        get
        {
            if (controller == null)
            {
                controller = GetComponent<BaseController>();
            }

            return controller;
        }
    }

    /// <summary>
    /// Overwritten by the Model setter with the model's id unless that model is flagged
    /// specialCharacter, and again by InitClass. Ids at or above the threshold in InitClass get a
    /// plain ActorClass rather than a HeroClass.
    /// </summary>
    public int characterId = GameConst.DEFAULT_CHARACTER_ID;
    /// <summary>
    /// Toggled only through ShowPlus; a null value is tolerated there.
    /// </summary>
    public GameObject Go_Plus;
    /// <summary>
    /// Copied into actorClass.level inside InitClass, so a change made after Awake has no effect
    /// until InitClass is called again.
    /// </summary>
    public int level = 1;
    public string nickName;
    public Texture2D avatar;

    /// <summary>
    /// Assigned only by InitClass; InitWeapon, InitEquipment and InitCharacterStats all read it
    /// without a null check, so InitClass has to run first.
    /// </summary>
    public ActorClass actorClass { get; private set; }

    /// <summary>
    /// Created empty in Awake before the starting skills are added; each entry is an instantiated
    /// copy parented under this character.
    /// </summary>
    public List<BaseSkill> skills { get; private set; }

    // True Speed Values
    protected float moveSpeed = 5f; // How fast the player will move
    public float turnSpeed = 800f;
    /// <summary>
    /// Reset to totalAttr.maxHP at the end of InitCharacterStats and overwritten from the recording
    /// during replay playback.
    /// </summary>
    [HideInInspector] public int currentHP = 100;
    /// <summary>
    /// The setter pushes the new value into the navigation agent and sets acceleration to ten times
    /// the speed, so a speed of 5 gives an acceleration of 50. A value of zero or below also stops
    /// navigation. It uses the controller field, so it must not run before Awake.
    /// </summary>
    public float MoveSpeed
    {
        get
        {
            return moveSpeed;
        }

        set
        {
            moveSpeed = value;
            controller.Navigation.agent.speed = moveSpeed;
            controller.Navigation.agent.acceleration = moveSpeed * 10f;

            if (moveSpeed <= 0f)
            {
                controller.Navigation.Stop();
            }
        }
    }


    /// <summary>
    /// Backing field for Model; InitWeapon checks this field directly, so a model not yet found by
    /// the lazy getter counts as missing there.
    /// </summary>
    protected CharacterTransform model;
    public CharacterTransform Model
    {
        // Lazily takes the first CharacterTransform found on this object or its active children
        // and caches it.
        get
        {
            if (model == null)
            {
                model = gameObject.GetComponentInChildren<CharacterTransform>();
            }
            return model;
        }
        // Swapping models hides the previous one only if it is still parented here, then parents
        // the new one, resets its local transform and rewires the animator, animation event
        // trigger and IK hands. The whole assignment, null included, is ignored on objects tagged
        // Skeleton. The new model is expected to carry AnimEventTrigger and Animator components,
        // since both are fetched without a check.
        set
        {
            if (gameObject.tag.Equals("Skeleton"))
            {
                return;
            }

            // These are fixed defaults rather than values saved from the old model: the new model
            // always gets zero local position (unless resetPostion is off), unit scale and
            // identity rotation.
            var cachedVec = Vector3.zero;
            var cachedScale = Vector3.one;
            var cachedRot = Quaternion.identity;
            if (model != null && model.transform.parent == this.transform)
            {
                model.gameObject.SetActive(false);
            }
            model = value;
            if (model != null)
            {
                model.transform.SetParent(this.transform);

                if (model.resetPostion)
                {
                    model.transform.localPosition = cachedVec;
                }
                else
                {
                    // A model with resetPostion turned off keeps its configured offset under this
                    // character instead of sitting at the origin.
                    model.transform.localPosition = value.positionIfNotReset;
                }

                model.transform.localScale = cachedScale;
                model.transform.localRotation = cachedRot;
                model.gameObject.SetActive(true);
                model.GetComponent<AnimEventTrigger>().AssignParentComponent();
                Controller.AniCtrl.animator = model.GetComponent<Animator>();

                // Special models keep the current characterId, so InitClass and the replay clone
                // check continue to use the earlier id.
                if (!model.specialCharacter)
                {
                    this.characterId = model.id;
                }

                // When the new model has no IKHands, the controller keeps whatever IkHands it had
                // before.
                if (model.GetComponent<IKHands>() != null)
                {
                    Controller.IkHands = model.GetComponent<IKHands>();
                }
            }
        }
    }

    /// <summary>
    /// Replaced by a fresh instance on every InitCharacterStats call; listeners receive the new
    /// instance through OnChangedTotalAttr.
    /// </summary>
    [HideInInspector] public CharacterAttribute totalAttr;
    /// <summary>
    /// Both snapshots are taken at the end of InitCharacterStats, after weapon and equipment
    /// bonuses, so they hold the fully equipped values.
    /// </summary>
    [HideInInspector] public float originalAtkSpeed;
    [HideInInspector] public float originalMoveSpeed;
    public Action<CharacterAttribute> OnChangedTotalAttr;

    /// <summary>
    /// Last WeaponItem attached by InitWeapon; for fists this ends up as the left-hand copy,
    /// because that one is attached second.
    /// </summary>
    public WeaponItem currWeapon = null;

    /// <summary>
    /// Used by InitWeapon to choose a default weapon when no id is known, and overwritten there
    /// with the chosen record's type.
    /// </summary>
    public WeaponType weaponType = WeaponType.None;
    /// <summary>
    /// Used as the weapon bonus whenever InitWeapon is called without a bonusAttribute.
    /// </summary>
    [HideInInspector]
    public BonusAttribute weaponBonusStat;
    /// <summary>
    /// Filled by InitCharacterStats from the first fist record when no weapon is attached; it then
    /// stands in for the weapon's attack speed in every percentage step.
    /// </summary>
    [HideInInspector]
    public float baseAtkSpeedNoWeapon;

    /// <summary>
    /// Stat holders: each EquipmentItem lives on its own empty GameObject and carries only stats.
    /// The meshes shown on the model are tracked separately in the per-slot lists below.
    /// </summary>
    [Header("Equipments")]
    public List<EquipmentItem> listEquipment = new List<EquipmentItem>();
    /// <summary>
    /// When InitWeapon is called with the default level or star of 1, these values replace it
    /// whenever they are above 1.
    /// </summary>
    public int weaponLevel = 1;
    public int weaponStar = 1;
    /// <summary>
    /// -1 means no weapon has been chosen; once set, InitWeapon with no arguments reattaches the
    /// same weapon.
    /// </summary>
    [HideInInspector]
    public int weaponEquippedId = -1;

    /// <summary>
    /// Spawned weapon objects; destroyed and cleared at the start of each InitWeapon call and by
    /// RemoveWeapon.
    /// </summary>
    [HideInInspector]
    public List<GameObject> listWeaponAttached = new List<GameObject>();
    /// <summary>
    /// Spawned equipment meshes per slot. Boots and gloves each hold a left and a right copy, while
    /// the other slots hold one object.
    /// </summary>
    private List<GameObject> listAccessoryAttached = new List<GameObject>();
    private List<GameObject> listArmorAttached = new List<GameObject>();
    private List<GameObject> listBootsAttached = new List<GameObject>();
    private List<GameObject> listGlovesAttached = new List<GameObject>();
    private List<GameObject> listHelmetAttached = new List<GameObject>();

    /// <summary>
    /// Excluded from Unity serialization, so it always starts as a new empty list.
    /// </summary>
    [System.NonSerialized]
    public List<BaseStatusEffect> listStatus = new List<BaseStatusEffect>();

    protected bool isDied;
    protected bool isStunned;
    protected bool isSlowed;
    protected bool isKnockback;
    protected bool isRevive;
    protected bool isAirborne;
    protected bool isRoot;
    protected bool isPetrify;
    protected bool isSheathBack;
    protected bool isUnsheathBack;
    protected bool isWin;
    protected bool isReadyPhase;
    protected bool isInjured;
    protected bool isPushBack;
    /// <summary>
    /// The only flag that starts true, and its property raises no event.
    /// </summary>
    protected bool isEndPushBack = true;
    protected bool isDisappear;

    /// <summary>
    /// Each action receives the flag's new value; the matching property below raises it.
    /// </summary>
    public Action<bool> OnDied;
    public Action<bool> OnStunned;
    public Action<bool> OnSlowed;
    public Action<bool> OnKnockback;
    public Action<bool> OnRevive;
    public Action<bool> OnAirBorne;
    public Action<bool> OnRoot;
    public Action<bool> OnPetrify;
    public Action<bool> OnSheathBack;
    public Action<bool> OnUnsheathBack;
    public Action<bool> OnWin;
    public Action<bool> OnReadyPhase;
    public Action<bool> OnInjured;
    public Action<bool> OnPushBack;
    public Action<bool> OnDisappear;
    public Action<BaseSkill, bool> OnAboutUseSkill;
    public Action<BaseSkill> OnDoneUseSkill;
    public Action<BaseSkill> OnInterruptedSkill;

    #region Custom Getter Setter
    /// <summary>
    /// The event fires only when the value actually changes and runs before the backing field is
    /// written, so a listener that reads IsDied still sees the old value. With no listener, an
    /// error is logged but the value is still stored. Every flag property below follows the same
    /// pattern, except IsEndPushBack.
    /// </summary>
    public bool IsDied
    {
        get
        {
            return isDied;
        }
        set
        {
            if (isDied != value)
            {
                if (OnDied == null)
                {
                    Debug.LogError("Missing OnDied Event!!!");
                }
                else
                {
                    OnDied(value);
                }
            }
            isDied = value;
        }
    }
    public bool IsStunned
    {
        get
        {
            return isStunned;
        }
        set
        {
            if (isStunned != value)
            {
                if (OnStunned == null)
                {
                    Debug.LogError("Missing OnStunned Event!!!");
                }
                else
                {
                    OnStunned(value);
                }
            }
            isStunned = value;
        }
    }
    public bool IsSlowed
    {
        get
        {
            return isSlowed;
        }
        set
        {
            if (isSlowed != value)
            {
                if (OnSlowed == null)
                {
                    Debug.LogError("Missing OnSlowed Event!!!");
                }
                else
                {
                    OnSlowed(value);
                }
            }
            isSlowed = value;
        }
    }
    public bool IsKnockback
    {
        get
        {
            return isKnockback;
        }
        set
        {
            if (isKnockback != value)
            {
                if (OnKnockback == null)
                {
                    Debug.LogError("Missing OnKnockback Event!!!");
                }
                else
                {
                    OnKnockback(value);
                }
            }
            isKnockback = value;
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
            if (isRevive != value)
            {
                if (OnRevive == null)
                {
                    Debug.LogError("Missing OnRevive Event!!!");
                }
                else
                {
                    OnRevive(value);
                }
            }
            isRevive = value;
        }
    }
    public bool IsAirborne
    {
        get
        {
            return isAirborne;
        }
        set
        {
            if (isAirborne != value)
            {
                if (OnAirBorne == null)
                {
                    Debug.LogError("Missing OnAirBorne Event!!!");
                }
                else
                {
                    OnAirBorne(value);
                }
            }
            isAirborne = value;
        }
    }
    public bool IsRoot
    {
        get
        {
            return isRoot;
        }
        set
        {
            if (isRoot != value)
            {
                if (OnRoot == null)
                {
                    Debug.LogError("Missing OnRoot Event!!!");
                }
                else
                {
                    OnRoot(value);
                }
            }
            isRoot = value;
        }
    }
    public bool IsPetrify
    {
        get
        {
            return isPetrify;
        }
        set 
        {
            if (isPetrify != value)
            {
                if (OnPetrify == null)
                {
                    Debug.LogError("Missing OnPetrify Event!!!");
                }
                else
                {
                    OnPetrify(value);
                }
            }
            isPetrify = value;
        }
    }
    public bool IsSheathBack
    {
        get 
        {
            return isSheathBack;
        }
        set 
        {
            if (isSheathBack != value)
            {
                if (OnSheathBack == null)
                {
                    Debug.LogError("Missing OnSheathBack Event!!!");
                }
                else
                {
                    OnSheathBack(value);
                }
            }
            isSheathBack = value;
        }
    }
    public bool IsUnsheathBack
    {
        get 
        {
            return isUnsheathBack;
        }
        set 
        {
            if (isUnsheathBack != value)
            {
                if (OnUnsheathBack == null)
                {
                    Debug.LogError("Missing OnUnsheathBack Event!!!");
                }
                else
                {
                    OnUnsheathBack(value);
                }
            }
            isUnsheathBack = value;
        }
    }
    public bool IsWin
    {
        get 
        {
            return isWin;
        }
        set 
        {
            if (isWin != value)
            {
                if (OnWin == null)
                {
                    Debug.LogError("Missing OnWin Event!!!");
                }
                else
                {
                    OnWin(value);
                }
            }
            isWin = value;
        }
    }
    public bool IsReadyPhase
    {
        get 
        {
            return isReadyPhase;
        }
        set 
        {
            if (isReadyPhase != value)
            {
                if (OnReadyPhase == null)
                {
                    Debug.LogError("Missing OnReadyPhase Event!!!");
                }
                else
                {
                    OnReadyPhase(value);
                }
            }
            isReadyPhase = value;
        }
    }
    public bool IsInjured
    {
        get 
        {
            return isInjured;
        }
        set 
        {
            if (isInjured != value)
            {
                if (OnInjured == null)
                {
                    Debug.LogError("Missing OnInjured Event!!!");
                }
                else
                {
                    OnInjured(value);
                }
            }
            isInjured = value;
        }
    }
    /// <summary>
    /// A plain setter: unlike the other flags it has no event, so changes are silent.
    /// </summary>
    public bool IsEndPushBack
    {
        get 
        {
            return isEndPushBack;
        }
        set 
        {
            isEndPushBack = value;
        }
    }
    public bool IsPushBack
    {
        get
        {
            return isPushBack;
        }
        set
        {
            if (isPushBack != value)
            {
                if (OnPushBack == null)
                {
                    Debug.LogError("Missing OnPushBack Event!!!");
                }
                else
                {
                    OnPushBack(value);
                }
            }
            isPushBack = value;
        }
    }
    public bool IsDisappear
    {
        get
        {
            return isDisappear;
        }
        set
        {
            if (isDisappear != value)
            {
                if (OnDisappear == null)
                {
                    Debug.LogError("Missing OnDisappear Event!!!");
                }
                else
                {
                    OnDisappear(value);
                }
            }
            isDisappear = value;
        }
    }
    #endregion

    /// <summary>
    /// The order matters. The controller and the model are resolved before InitClass, because the
    /// Model setter can change characterId, and the skills list must exist before AddSkill appends
    /// to it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        controller = GetComponent<BaseController>();

        // A character with no model child, and not tagged Skeleton, gets the default model loaded;
        // otherwise the existing child goes through the Model setter so it is parented, reset and
        // wired to the animator.
        if (transform.GetComponentInChildren<CharacterTransform>() == null && gameObject.tag != "Skeleton")
        {
            InitDefaultModel();
        }
        else
        {
            Model = transform.GetComponentInChildren<CharacterTransform>();
        }

        // Reached when the default prefab had no CharacterTransform or the found model was
        // rejected; Skeleton objects are exempt.
        if (Model == null && gameObject.tag != "Skeleton")
        {
            Debug.LogError("Child Not Found CharacterTransform Component");
        }

        InitClass(characterId);

        skills = new List<BaseSkill>();

        // AddSkill skips null prefabs, prefabs without a BaseSkill and duplicate ids, so skills
        // can end up shorter than startingSkills.
        for (int i = 0; i < controller.startingSkills.Count; i++)
        {
            this.AddSkill(controller.startingSkills[i]);
        }
    }

    /// <summary>
    /// Loads the default character prefab, parents it here and makes it the current model. It then
    /// records it in the inventory UI's loaded-character cache, which is only done when that id is
    /// not already present, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public void InitDefaultModel()
    {
        GameObject characterPrefab = SGResourceManager.LoadCharacterPrefabByID(GameConst.DEFAULT_CHARACTER_ID);
        characterPrefab.transform.SetParent(this.transform);
        Model = characterPrefab.GetComponent<CharacterTransform>();

        if (InventoryUI.Instance != null && !InventoryUI.Instance.charactersLoaded.ContainsKey(GameConst.DEFAULT_CHARACTER_ID))
        {
            InventoryUI.Instance.charactersLoaded.Add(GameConst.DEFAULT_CHARACTER_ID, characterPrefab);
        }
    }

    /// <summary>
    /// InitWeapon runs before InitCharacterStats, because the stat pass adds the attached weapon's
    /// values and otherwise falls back to fist speed.
    /// </summary>
    void Start()
    {
        InitWeapon();

        this.InitCharacterStats();

        if (OnInitItemComplete != null)
        {
            OnInitItemComplete();
        }
    }

    /// <summary>
    /// Sets characterId and builds a fresh actor class for it, replacing any earlier one. For
    /// example, id 2000005 gets a plain ActorClass and id 1500 gets a HeroClass. The level field is
    /// copied in before Init runs.
    /// </summary>
    public void InitClass(int charId)
    {
        this.characterId = charId;

        if (characterId >= 2000000) //! use for summon troops
        {
            actorClass = new ActorClass();
        }
        else //! use for others
        {
            actorClass = new HeroClass();
        }

        actorClass.id = this.characterId;
        actorClass.level = this.level;
        actorClass.Init(this.gameObject);
    }

    /// <summary>
    /// Attaches one weapon model and computes its scaled stats. Summons, Skeleton-tagged objects
    /// and characters whose model field is still unset are skipped entirely.
    /// </summary>
    public void InitWeapon(int weaponId = -1, int level = 1, int star = 1, int rarity = 0, BonusAttribute bonusAttribute = null)
    {
        if (actorClass.IsSummonClass || gameObject.tag == "Skeleton" || model == null)
        {
            return;
        }

        // An explicit bonus argument wins; otherwise the stored weaponBonusStat is used, and it
        // may itself be null.
        BonusAttribute bonus = null;
        if (bonusAttribute == null)
        {
            bonus = this.weaponBonusStat;
        }
        else
        {
            bonus = bonusAttribute;
        }

        // IK is switched off here and switched back on by SetupIK only if the chosen mount point
        // has IK targets.
        if (Model.GetComponent<IKHands>() != null)
        {
            Model.GetComponent<IKHands>().isUsingIKHands = false;
            Model.GetComponent<IKHands>().enabled = false;
        }

        // Old weapon objects are destroyed before a new weapon is chosen, so the later early
        // returns leave the character with no weapon model attached.
        if (listWeaponAttached != null)
        {
            for (int i = 0; i < listWeaponAttached.Count; i++)
            {
                if (listWeaponAttached[i] != null)
                {
                    Destroy(listWeaponAttached[i]);
                }
            }

            listWeaponAttached.Clear();
        }

        ConfigWeaponRecord weapon = null;
        // Selection order: an explicit id, which is also stored as the equipped id, then the
        // stored equipped id, and finally the first config record of weaponType. With weaponType
        // None and no ids there is nothing to attach.
        if (weaponId != -1)
        {
            this.weaponEquippedId = weaponId;
            weapon = SGConfigManager.configWeapon.GetWeaponByID(weaponId);
        }
        else if (weaponEquippedId != -1)
        {
            weapon = SGConfigManager.configWeapon.GetWeaponByID(this.weaponEquippedId);
        }
        else
        {
            if (weaponType == WeaponType.None) return;

            List<ConfigWeaponRecord> listWeapon = SGConfigManager.configWeapon.GetListWeaponByType(this.weaponType);
            if (listWeapon != null && listWeapon.Count > 0)
            {
                if (weaponType == WeaponType.TwoHandSword)
                {
                    weapon = listWeapon[0];
                }
                else
                {
                    weapon = listWeapon[0];
                }
            }
        }

        // A default argument of 1 is replaced by the stored weaponLevel when that is higher. For
        // example, InitWeapon(id) with weaponLevel 5 scales at level 5, while an explicit level 3
        // stays 3.
        if (level == 1 && weaponLevel > 1)
        {
            level = weaponLevel;
        }

        if (star == 1 && weaponStar > 1)
        {
            star = weaponStar;
        }

        // The logged id is the stored equipped id, which may differ from the lookup that failed
        // when the weapon came from the type list.
        if (weapon == null)
        {
            Debug.LogError("Cannot load weapon id = " + weaponEquippedId);
            return;
        }

        // The record's type overrides the field, so later calls and ranged checks follow the
        // actual weapon.
        weaponType = (WeaponType)weapon.weaponType;

        //Set weapon id
        weaponEquippedId = weapon.id;

        // Config tiers start at 1 while mount arrays start at 0, so tier 3 selects index 2.
        // Transformed and true-form characters always use the first mount.
        int tier = weapon.tier - 1;
        if (Controller.IsTransformer || Controller.IsTrueForm)
        {
            tier = 0;
        }

        // The returned object is treated as a live instance: it is reparented and later destroyed.
        GameObject res = SGResourceManager.LoadWeaponPrefabByID(weapon.id);
        if (res != null)
        {
            currWeapon = res.GetComponent<WeaponItem>();

            // Each of these types is parented to its tier mount through SetupIK. Bow is handled
            // separately below, and any other type is not reparented here.
            switch (currWeapon.weaponType)
            {
                case WeaponType.Fist:
                    SetupIK(Model.wep_Fist_R[tier]);
                    break;
                case WeaponType.TwoHandSword:
                    SetupIK(Model.wep_2HandSword[tier]);
                    break;
                case WeaponType.Crossbow:
                    SetupIK(Model.wep_Crossbow[tier]);
                    break;
                case WeaponType.Rifle:
                    SetupIK(Model.wep_Rifle[tier]);
                    break;
                case WeaponType.Axe:
                    SetupIK(Model.wep_Axe[tier]);
                    break;
                case WeaponType.Staff:
                    SetupIK(Model.wep_Staff[tier]);
                    break;
                default:
                    break;
            }

            // Bows go straight to the left hand, with no IK setup.
            if (weaponType == WeaponType.Bow)
            {
                currWeapon.transform.SetParent(Model.leftHandTrans);
            }

            // Resets the local transform so the weapon sits exactly on whichever mount it was
            // parented to.
            currWeapon.transform.localPosition = Vector3.zero;
            currWeapon.transform.localRotation = Quaternion.identity;
            currWeapon.transform.localScale = Vector3.one;

            listWeaponAttached.Add(res);
        }

        //fist
        if (weapon.weaponType == (int)WeaponType.Fist)
        {
            // Fists need a second instance for the left hand at the same tier. It replaces
            // currWeapon, so the stats below are written onto the left-hand copy.
            GameObject resLeft = SGResourceManager.LoadWeaponPrefabByID(weapon.id);
            if (resLeft != null)
            {
                currWeapon = resLeft.GetComponent<WeaponItem>();
                currWeapon.transform.SetParent(Model.wep_Fist_L[tier]);
                currWeapon.transform.localPosition = Vector3.zero;
                currWeapon.transform.localRotation = Quaternion.identity;
                currWeapon.transform.localScale = Vector3.one;

                listWeaponAttached.Add(resLeft);
            }
        }

        // Takes the ten-thousands digit of the weapon id: for id 123456, 123456 / 10000 = 12 and
        // 12 % 10 = 2. This derived value and the rarity argument are passed separately to the
        // stat scaling, while the displayed rarity comes from the record.
        int _rarity = weapon.id / 10000 % 10;
        currWeapon.rarity = weapon.rarity;

        // Base stats are scaled by level, derived rarity, star and rarity argument; the bonus is
        // attached unscaled.
        currWeapon.baseStat = BaseAttribute.GetBaseAttribute_byLevel(weapon.GetBaseAttributes(), level, _rarity, star, rarity);
        currWeapon.bonusStat = bonus;
    }

    /// <summary>
    /// Sets the ik for left and right
    /// </summary>
    /// <param name="transform">Left and right attach</param>
    public void SetupIK(Transform transform)
    {
        // Only a mount with child objects counts as an IK mount. Its children whose names contain
        // "Left" or "Right" become the hand targets; a name containing both sets both, and a hand
        // with no match stays null. IK is re-enabled only in a battle scene. The weapon is
        // parented to the mount in either case.
        if (transform.childCount > 0)
        {
            if (Controller.IkHands != null)
            {
                Controller.IkHands.attachLeft = null;
                Controller.IkHands.attachRight = null;
            }

            foreach (Transform child in transform)
            {
                if (Controller.IkHands != null && child.name.Contains("Left"))
                {
                    Controller.IkHands.attachLeft = child;
                }

                if (Controller.IkHands != null && child.name.Contains("Right"))
                {
                    Controller.IkHands.attachRight = child;
                }
            }

            if (Controller.IkHands != null)
            {
                Controller.IkHands.isUsingIKHands = true;
                if (SceneName.IsBattleScene)
                {
                    Controller.IkHands.enabled = true;
                }
            }
        }

        currWeapon.transform.SetParent(transform);
    }

    /// <summary>
    /// Destroys the spawned weapon objects and clears the type, but keeps weaponEquippedId, so a
    /// later InitWeapon() with no arguments reattaches the same weapon.
    /// </summary>
    public void RemoveWeapon()
    {
        if (listWeaponAttached != null)
        {
            for (int i = 0; i < listWeaponAttached.Count; i++)
            {
                if (listWeaponAttached[i] != null)
                {
                    Destroy(listWeaponAttached[i]);
                }
            }

            listWeaponAttached.Clear();
        }

        currWeapon = null;
        weaponType = WeaponType.None;
        if (controller.IkHands != null) controller.IkHands.isUsingIKHands = false;
    }

    /// <summary>
    /// Clearing Model through its setter hides the current model if it is parented here; on
    /// Skeleton objects the model stays, but the id still becomes 0.
    /// </summary>
    public void RemoveCharacter()
    {
        characterId = 0;
        Model = null;
    }

    /// <summary>
    /// An unknown id, including the default -1, does nothing. Otherwise the slot's existing stat
    /// holder and visuals are removed first, so a character holds at most one item per type added
    /// this way. The two rarity values are swapped in name compared with InitWeapon: rarity is
    /// derived from the id and _rarity is the argument.
    /// </summary>
    public void InitEquipment(int equipmentId = -1, int level = 1, int star = 1, int _rarity = 0, BonusAttribute bonusAttribute = null)
    {
        ConfigEquipmentRecord equipment = SGConfigManager.configEquipment.GetEquipmentByID(equipmentId);
        if (equipment == null)
            return;
        EquipmentType type = (EquipmentType)equipment.type;

        RemoveEquipment(type);

        GameObject res = SGResourceManager.LoadEquipmentPrefabByID(equipment.id);

        // Same ten-thousands digit as in InitWeapon: an id of 234567 gives 23 % 10 = 3.
        int rarity = equipment.id / 10000 % 10;

        if (res != null)
        {
            // The stat holder is an empty GameObject separate from the visible mesh and is created
            // before the slot switch. Its displayed rarity is set from the argument, not from the
            // derived digit.
            GameObject itemWeapon = new GameObject();
            EquipmentItem equipmentWeapon = itemWeapon.AddComponent<EquipmentItem>();
            equipmentWeapon.rarity = _rarity;
            equipmentWeapon.baseStat = BaseAttribute.GetBaseAttribute_byLevel(equipment.GetBaseAttributes(), level, rarity, star, _rarity);
            equipmentWeapon.bonusStat = bonusAttribute;

            switch (type)
            {
                case EquipmentType.Helmet:

                    // RemoveEquipment clears a slot's visuals only when it found a stat item of
                    // that type, so this loop also removes meshes that have no matching stat
                    // holder.
                    if (listHelmetAttached != null)
                    {
                        for (int i = 0; i < listHelmetAttached.Count; i++)
                        {
                            if (listHelmetAttached[i] != null)
                            {
                                Destroy(listHelmetAttached[i]);
                            }
                        }

                        listHelmetAttached.Clear();
                    }

                    res.transform.SetParent(Model.headTrans);
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    res.transform.localScale = Vector3.one;

                    listHelmetAttached.Add(res);

                    equipmentWeapon.name = "Helmet";
                    equipmentWeapon.equipmentType = EquipmentType.Helmet;
                    listEquipment.Add(equipmentWeapon);

                    break;
                case EquipmentType.Boots:

                    if (listBootsAttached != null)
                    {
                        for (int i = 0; i < listBootsAttached.Count; i++)
                        {
                            if (listBootsAttached[i] != null)
                            {
                                Destroy(listBootsAttached[i]);
                            }
                        }

                        listBootsAttached.Clear();
                    }

                    // One prefab instance serves two legs: a copy is made for the right leg and
                    // the original goes on the left, and both are tracked so removal destroys
                    // both.
                    GameObject rightBoot = GameObject.Instantiate(res);
                    rightBoot.transform.SetParent(Model.rightLegTrans);
                    rightBoot.transform.localPosition = Vector3.zero;
                    rightBoot.transform.localRotation = Quaternion.identity;
                    rightBoot.transform.localScale = Vector3.one;

                    res.transform.SetParent(Model.leftLegTrans);
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    res.transform.localScale = Vector3.one;

                    listBootsAttached.Add(res);
                    listBootsAttached.Add(rightBoot);

                    equipmentWeapon.name = "Boots";
                    equipmentWeapon.equipmentType = EquipmentType.Boots;
                    listEquipment.Add(equipmentWeapon);

                    break;

                case EquipmentType.Gloves:

                    if (listGlovesAttached != null)
                    {
                        for (int i = 0; i < listGlovesAttached.Count; i++)
                        {
                            if (listGlovesAttached[i] != null)
                            {
                                Destroy(listGlovesAttached[i]);
                            }
                        }

                        listGlovesAttached.Clear();
                    }

                    // The same split as boots: a copy goes to the right hand, the original to the
                    // left, and both are tracked.
                    GameObject rightGlove = GameObject.Instantiate(res);
                    rightGlove.transform.SetParent(Model.rightHandTrans);
                    rightGlove.transform.localPosition = Vector3.zero;
                    rightGlove.transform.localRotation = Quaternion.identity;
                    rightGlove.transform.localScale = Vector3.one;

                    res.transform.SetParent(Model.leftHandTrans);
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    res.transform.localScale = Vector3.one;

                    listGlovesAttached.Add(res);
                    listGlovesAttached.Add(rightGlove);

                    equipmentWeapon.name = "Gloves";
                    equipmentWeapon.equipmentType = EquipmentType.Gloves;
                    listEquipment.Add(equipmentWeapon);

                    break;
                case EquipmentType.Armor:

                    if (listArmorAttached != null)
                    {
                        for (int i = 0; i < listArmorAttached.Count; i++)
                        {
                            if (listArmorAttached[i] != null)
                            {
                                Destroy(listArmorAttached[i]);
                            }
                        }

                        listArmorAttached.Clear();
                    }

                    // Armor hangs from the stomach bone, unlike the helmet, which uses the head
                    // bone.
                    res.transform.SetParent(Model.stomachTrans);
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    res.transform.localScale = Vector3.one;

                    listArmorAttached.Add(res);

                    equipmentWeapon.name = "Armor";
                    equipmentWeapon.equipmentType = EquipmentType.Armor;
                    listEquipment.Add(equipmentWeapon);

                    break;
                case EquipmentType.Accessory:

                    if (listAccessoryAttached != null)
                    {
                        for (int i = 0; i < listAccessoryAttached.Count; i++)
                        {
                            if (listAccessoryAttached[i] != null)
                            {
                                Destroy(listAccessoryAttached[i]);
                            }
                        }

                        listAccessoryAttached.Clear();
                    }

                    // Accessories hang from the neck bone, as a single object.
                    res.transform.SetParent(Model.neckTrans);
                    res.transform.localPosition = Vector3.zero;
                    res.transform.localRotation = Quaternion.identity;
                    res.transform.localScale = Vector3.one;

                    listAccessoryAttached.Add(res);

                    equipmentWeapon.name = "Accessory";
                    equipmentWeapon.equipmentType = EquipmentType.Accessory;
                    listEquipment.Add(equipmentWeapon);

                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Deactivates every equipment mesh without destroying it, so the per-slot lists still own the
    /// objects and a later InitEquipment or RemoveEquipment can destroy them. InitCharacterStats
    /// calls this, so meshes are hidden whenever stats are rebuilt. Weapons are not affected.
    /// </summary>
    public void HideAllModelEquipment()
    {

        if (listHelmetAttached != null)
        {
            for (int i = 0; i < listHelmetAttached.Count; i++)
            {
                if (listHelmetAttached[i] != null)
                {
                    listHelmetAttached[i].SetActive(false);
                }
            }
        }

        if (listBootsAttached != null)
        {
            for (int i = 0; i < listBootsAttached.Count; i++)
            {
                if (listBootsAttached[i] != null)
                {
                    listBootsAttached[i].SetActive(false);
                }
            }
        }

        if (listGlovesAttached != null)
        {
            for (int i = 0; i < listGlovesAttached.Count; i++)
            {
                if (listGlovesAttached[i] != null)
                {
                    listGlovesAttached[i].SetActive(false);
                }
            }
        }

        if (listArmorAttached != null)
        {
            for (int i = 0; i < listArmorAttached.Count; i++)
            {
                if (listArmorAttached[i] != null)
                {
                    listArmorAttached[i].SetActive(false);
                }
            }
        }

        if (listAccessoryAttached != null)
        {
            for (int i = 0; i < listAccessoryAttached.Count; i++)
            {
                if (listAccessoryAttached[i] != null)
                {
                    listAccessoryAttached[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only toggles the model's own GameObject; attached weapons and equipment follow because they
    /// are parented under the model's bones.
    /// </summary>
    public void ShowCurrentModel(bool isShow)
    {
        if (Model != null)
        {
            Model.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Calls SetActive only when the state would change; a missing Go_Plus is ignored.
    /// </summary>
    public void ShowPlus(bool isShowPlus)
    {
        if (isShowPlus)
        {
            if (Go_Plus != null)
            {
                if (!Go_Plus.activeInHierarchy)
                    Go_Plus.SetActive(true);
            }
        }
        else
        {
            if (Go_Plus != null)
            {
                if (Go_Plus.activeInHierarchy)
                    Go_Plus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Finds the first stat holder of the given type, destroys its GameObject and drops it from
    /// listEquipment, then destroys that slot's meshes. When no holder of that type exists,
    /// cachedList stays the empty local list and no meshes are touched.
    /// </summary>
    public void RemoveEquipment(EquipmentType type)
    {
        List<GameObject> cachedList = new List<GameObject>();

        EquipmentItem data = null;

        switch (type)
        {
            case EquipmentType.Accessory:
                data = listEquipment.Find(r => r.equipmentType == EquipmentType.Accessory);
                if (data != null)
                {
                    Destroy(data.gameObject);
                    listEquipment.Remove(data);
                    cachedList = listAccessoryAttached;
                }

                break;
            case EquipmentType.Armor:
                data = listEquipment.Find(r => r.equipmentType == EquipmentType.Armor);
                if (data != null)
                {
                    Destroy(data.gameObject);
                    listEquipment.Remove(data);
                    cachedList = listArmorAttached;
                }

                break;
            case EquipmentType.Boots:
                data = listEquipment.Find(r => r.equipmentType == EquipmentType.Boots);
                if (data != null)
                {
                    Destroy(data.gameObject);
                    listEquipment.Remove(data);
                    cachedList = listBootsAttached;
                }

                break;
            case EquipmentType.Gloves:
                data = listEquipment.Find(r => r.equipmentType == EquipmentType.Gloves);
                if (data != null)
                {
                    Destroy(data.gameObject);
                    listEquipment.Remove(data);
                    cachedList = listGlovesAttached;
                }

                break;
            case EquipmentType.Helmet:
                data = listEquipment.Find(r => r.equipmentType == EquipmentType.Helmet);
                if (data != null)
                {
                    Destroy(data.gameObject);
                    listEquipment.Remove(data);
                    cachedList = listHelmetAttached;
                }

                break;
            default:
                break;
        }

        if (cachedList != null)
        {
            for (int i = 0; i < cachedList.Count; i++)
            {
                if (cachedList[i] != null)
                {
                    Destroy(cachedList[i]);
                }
            }

            cachedList.Clear();
        }

    }

    /// <summary>
    /// Replaces the items with the first config entry of each type, using raw base stats that are
    /// not scaled by level. The listed items' GameObjects are destroyed and the list is cleared
    /// before the new entries are added.
    /// </summary>
    public void InitEquipment()
    {
        if (actorClass.IsSummonClass || gameObject.tag == "Skeleton")
        {
            return;
        }

        // Each type list is indexed at 0 without a check, so every equipment type needs at least
        // one config record. The per-slot mesh lists are left as they are; only the stat holders
        // change.
        ConfigEquipmentRecord helmet = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Helmet)[0];
        ConfigEquipmentRecord armor = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Armor)[0];
        ConfigEquipmentRecord gloves = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Gloves)[0];
        ConfigEquipmentRecord boots = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Boots)[0];
        ConfigEquipmentRecord accessory = SGConfigManager.configEquipment.GetListEquipmentByType(EquipmentType.Accessory)[0];

        // Destroys the GameObject that owns each EquipmentItem, not just the component, before
        // clearing the list.
        for (int i = 0; i < listEquipment.Count; i++)
        {
            Destroy(listEquipment[i].gameObject);
        }
        listEquipment.Clear();

        GameObject equipment1 = new GameObject();
        equipment1.name = "Helmet";
        equipment1.AddComponent<EquipmentItem>();
        equipment1.GetComponent<EquipmentItem>().baseStat = helmet.GetBaseAttributes();
        equipment1.GetComponent<EquipmentItem>().bonusStat = helmet.GetBonusAttributes();

        GameObject equipment2 = new GameObject();
        equipment2.name = "Armor";
        equipment2.AddComponent<EquipmentItem>();
        equipment2.GetComponent<EquipmentItem>().baseStat = armor.GetBaseAttributes();
        equipment2.GetComponent<EquipmentItem>().bonusStat = armor.GetBonusAttributes();

        GameObject equipment3 = new GameObject();
        equipment3.name = "Gloves";
        equipment3.AddComponent<EquipmentItem>();
        equipment3.GetComponent<EquipmentItem>().baseStat = gloves.GetBaseAttributes();
        equipment3.GetComponent<EquipmentItem>().bonusStat = gloves.GetBonusAttributes();

        GameObject equipment4 = new GameObject();
        equipment4.name = "Boots";
        equipment4.AddComponent<EquipmentItem>();
        equipment4.GetComponent<EquipmentItem>().baseStat = boots.GetBaseAttributes();
        equipment4.GetComponent<EquipmentItem>().bonusStat = boots.GetBonusAttributes();

        GameObject equipment5 = new GameObject();
        equipment5.name = "Accessory";
        equipment5.AddComponent<EquipmentItem>();
        equipment5.GetComponent<EquipmentItem>().baseStat = accessory.GetBaseAttributes();
        equipment5.GetComponent<EquipmentItem>().bonusStat = accessory.GetBonusAttributes();

        listEquipment.Add(equipment1.GetComponent<EquipmentItem>());
        listEquipment.Add(equipment2.GetComponent<EquipmentItem>());
        listEquipment.Add(equipment3.GetComponent<EquipmentItem>());
        listEquipment.Add(equipment4.GetComponent<EquipmentItem>());
        listEquipment.Add(equipment5.GetComponent<EquipmentItem>());
    }

    /// <summary>
    /// Rebuilds totalAttr from scratch: class base stats, then the weapon or a fist fallback, then
    /// each equipment item, and finally the power rating. Summons, Skeleton objects and characters
    /// flagged IsDividedWeStand keep their current stats.
    /// </summary>
    public void InitCharacterStats()
    {
        if (actorClass.IsSummonClass || gameObject.tag == "Skeleton" || Controller.IsDividedWeStand)
        {
            return;
        }

        HideAllModelEquipment();
        totalAttr = new CharacterAttribute();

        if (actorClass != null && actorClass.baseStat != null)
        {
            // Crit damage always starts at a fixed 200 instead of a class value; weapon and
            // equipment bonuses add to it.
            this.totalAttr.maxHP = actorClass.baseStat.maxHP;
            this.totalAttr.movSpeed = actorClass.baseStat.movSpeed;
            this.totalAttr.atkDamage = actorClass.baseStat.atkDamage;
            this.totalAttr.atkRange = actorClass.baseStat.atkRange;
            this.totalAttr.critChance = actorClass.baseStat.critChance;
            this.totalAttr.critDamage = 200f;
            this.totalAttr.cooldownReduction = actorClass.baseStat.cooldownReduction;

            // Heroes replace HP and attack damage with level-scaled values, while other stats keep
            // the class base.
            if (actorClass is HeroClass)
            {
                this.totalAttr.maxHP = ((HeroClass)actorClass).BaseAttributeByLevel.maxHP;
                this.totalAttr.atkDamage = ((HeroClass)actorClass).BaseAttributeByLevel.atkDamage;
            }
        }
        else
        {
            Debug.LogError("Missing Init ActorClass??? GameObject = " + gameObject.name);
        }

        if (currWeapon != null)
        {
            // Attack speed starts from the weapon's own speed plus the class percentage of it. For
            // example, a weapon speed of 1.2 and a class atkSpeed of 25 give 1.2 + 1.2 * 0.25 =
            // 1.5.
            this.totalAttr.atkDamage += this.currWeapon.baseStat.atkDamage;
            this.totalAttr.atkRange += this.currWeapon.baseStat.atkRange;
            this.totalAttr.atkSpeed = this.currWeapon.baseStat.atkSpeed;
            this.totalAttr.atkSpeed += this.currWeapon.baseStat.atkSpeed * (this.actorClass.baseStat.atkSpeed / 100f);

            this.totalAttr.pushBack += this.currWeapon.baseStat.pushBack;
            this.totalAttr.critChance += this.currWeapon.baseStat.critChance;

            this.totalAttr.cleaveDamage += this.currWeapon.baseStat.cleaveDamage;


            // The weapon's base cooldown reduction is added only inside this branch, so it counts
            // only when the weapon has a bonus stat.
            if (currWeapon.bonusStat != null)
            {
                this.totalAttr.lifeSteal += this.currWeapon.bonusStat.bonusLifeSteal;
                this.totalAttr.cooldownReduction += this.currWeapon.baseStat.cooldownReduction;

                // Percentage bonuses apply to the running total: 100 damage with a 10% bonus
                // becomes 110, and the attack speed bonus scales from the weapon's base speed, not
                // the total.
                this.totalAttr.atkDamage += this.currWeapon.bonusStat.bonusDamage / 100f * this.totalAttr.atkDamage;
                this.totalAttr.atkSpeed += this.currWeapon.bonusStat.bonusIncrAtkSpd / 100f * this.currWeapon.baseStat.atkSpeed;
                this.totalAttr.movSpeed += this.currWeapon.bonusStat.bonusMovSpeed / 100f * this.totalAttr.movSpeed;
                this.totalAttr.critChance += this.currWeapon.bonusStat.bonusCritChance;
                this.totalAttr.critDamage += this.currWeapon.bonusStat.bonusCritDamage;

                this.totalAttr.cleaveDamage += this.currWeapon.bonusStat.bonusCleaveDamage;
                this.totalAttr.atkRange += this.currWeapon.bonusStat.bonusIncrAtkRange;
                this.totalAttr.evasion += this.currWeapon.bonusStat.bonusEvasion;
                this.totalAttr.cooldownReduction += this.currWeapon.bonusStat.bonusCooldownReduction;
            }
        }
        else
        {
            // Without a weapon, the first fist record supplies the base attack speed, so at least
            // one fist record must be configured.
            ConfigWeaponRecord weapon = null;
            List<ConfigWeaponRecord> listWeapon = SGConfigManager.configWeapon.GetListWeaponByType(WeaponType.Fist);
            if (listWeapon != null && listWeapon.Count > 0)
            {
                weapon = listWeapon[0];
            }

            this.baseAtkSpeedNoWeapon = weapon.GetBaseAttributes().atkSpeed;

            this.totalAttr.atkSpeed = this.baseAtkSpeedNoWeapon;
            this.totalAttr.atkSpeed += baseAtkSpeedNoWeapon * (this.actorClass.baseStat.atkSpeed / 100f);
        }

        // Flat stats are summed, while percentage stats compound in list order because each one
        // scales the current total. For example, base move speed 5 with two +10% items gives 5.5
        // and then 6.05, not 6.0.
        for (int i = 0; i < this.listEquipment.Count; i++)
        {
            this.totalAttr.maxHP += this.listEquipment[i].baseStat.maxHP;
            this.totalAttr.atkDamage += this.listEquipment[i].baseStat.atkDamage;

            // Equipment attack speed percentages always scale the weapon's base speed (or the fist
            // fallback), never the accumulated total, so they add up linearly.
            if (currWeapon != null)
            {
                this.totalAttr.atkSpeed += this.currWeapon.baseStat.atkSpeed * (this.listEquipment[i].baseStat.atkSpeed / 100f);
            }
            else
            {
                this.totalAttr.atkSpeed += this.baseAtkSpeedNoWeapon * (this.listEquipment[i].baseStat.atkSpeed / 100f);
            }

            this.totalAttr.atkRange += this.listEquipment[i].baseStat.atkRange;
            this.totalAttr.movSpeed += this.listEquipment[i].baseStat.movSpeed / 100f * this.totalAttr.movSpeed;
            this.totalAttr.critChance += this.listEquipment[i].baseStat.critChance;
            if (currWeapon != null)
            {
                this.totalAttr.atkSpeed += this.listEquipment[i].baseStat.incrAtkSpd / 100f * this.currWeapon.baseStat.atkSpeed;
            }
            else
            {
                this.totalAttr.atkSpeed += this.listEquipment[i].baseStat.incrAtkSpd / 100f * this.baseAtkSpeedNoWeapon;
            }

            this.totalAttr.spellAmplification += this.listEquipment[i].baseStat.incrSpellDmg;

            if (this.listEquipment[i].bonusStat != null)
            {
                this.totalAttr.critDamage += this.listEquipment[i].bonusStat.bonusCritDamage;
                this.totalAttr.critChance += this.listEquipment[i].bonusStat.bonusCritChance;
                this.totalAttr.lifeSteal += this.listEquipment[i].bonusStat.bonusLifeSteal;
                this.totalAttr.evasion += this.listEquipment[i].bonusStat.bonusEvasion;

                if (currWeapon != null)
                {
                    this.totalAttr.atkSpeed += this.listEquipment[i].bonusStat.bonusIncrAtkSpd / 100f * this.currWeapon.baseStat.atkSpeed;
                }
                else
                {
                    this.totalAttr.atkSpeed += this.listEquipment[i].bonusStat.bonusIncrAtkSpd / 100f * this.baseAtkSpeedNoWeapon;
                }

                this.totalAttr.movSpeed += this.listEquipment[i].bonusStat.bonusMovSpeed / 100f * this.totalAttr.movSpeed;

                this.totalAttr.spellAmplification += this.listEquipment[i].bonusStat.bonusSpellAmplification;

                this.totalAttr.reduceAtkDamage += this.listEquipment[i].bonusStat.bonusAtkDamageReduction;

                // The HP percentage bonus is rounded to a whole number: 1000 HP with a 5% bonus
                // adds 50.
                this.totalAttr.maxHP += (int)System.Math.Round(this.listEquipment[i].bonusStat.bonusMaxHpPercent / 100f * this.totalAttr.maxHP);

                this.totalAttr.spellDamageResist += this.listEquipment[i].bonusStat.bonusSpellDamageResist;

                this.totalAttr.thorn += this.listEquipment[i].bonusStat.bonusThorn;

                this.totalAttr.pushBack += this.listEquipment[i].bonusStat.bonusPushBack;

                this.totalAttr.cooldownReduction += this.listEquipment[i].bonusStat.bonusCooldownReduction;
                this.totalAttr.weight += this.listEquipment[i].bonusStat.bonusIncrCarryWeight;
            }
        }

        // Snapshots and a full heal are taken after all bonuses, and fury always restarts at zero.
        this.originalAtkSpeed = this.totalAttr.atkSpeed;
        this.originalMoveSpeed = this.totalAttr.movSpeed;
        this.currentHP = this.totalAttr.maxHP;
        this.totalAttr.furyPower = 0;

        //Set Power Rating
        ConfigPowerRatingRecord setting = SGConfigManager.configPowerRating.record;
        // The rating is a weighted sum of three parts, each weight coming from the power rating
        // config: survivability, utility and abilities.
        totalAttr.powerRating = 0;

        // DPS is damage times attack speed; for example, 100 damage at 1.5 attacks gives 150.
        float DPS = totalAttr.atkDamage * totalAttr.atkSpeed;
        float ratingSurvivability = 0;
        ratingSurvivability += DPS * setting.attackDPS;         //Attack DPS
        ratingSurvivability += totalAttr.maxHP * setting.hitpoints; //Hitpoints

        float ratingUtilityConComitant = 0;
        ratingUtilityConComitant += DPS * (totalAttr.critChance / 100f) * setting.critChance; //Crit Chance
        // The crit damage term is weighted by crit chance as well, so it adds nothing when crit
        // chance is 0.
        ratingUtilityConComitant += DPS * (totalAttr.critDamage / 100f) * (totalAttr.critChance / 100f) * setting.critDamage;
        ratingUtilityConComitant += DPS * (totalAttr.lifeSteal / 100f) * setting.lifeSteal;
        ratingUtilityConComitant += DPS * totalAttr.atkRange * setting.range;
        ratingUtilityConComitant += DPS * (totalAttr.cleaveDamage / 100f) * setting.areaDamage;
        ratingUtilityConComitant += totalAttr.maxHP * (totalAttr.spellDamageResist / 100f) * setting.spellDamageResist;
        ratingUtilityConComitant += totalAttr.maxHP * (totalAttr.reduceAtkDamage / 100f) * setting.reduceAtkDamage;
        ratingUtilityConComitant += totalAttr.maxHP * (totalAttr.thorn / 100f) * setting.thorns;
        ratingUtilityConComitant += totalAttr.maxHP * totalAttr.movSpeed * setting.movSpeed;

        float ratingAbilities = 0;
        // Abilities are rated from the BaseSkill components on the starting skill prefabs, not
        // from the instantiated entries in skills.
        for (int i = 0; i < Controller.startingSkills.Count; i++)
        {
            BaseSkill skill = Controller.startingSkills[i].GetComponent<BaseSkill>();

            float levelMul = (float)skill.level;
            float cooldownMul = 0f;
            float powerMul = 0f;

            // Cooldown reduction counts only for skills with a cooldown, and spell amplification
            // only for skills that deal spell damage.
            if (skill.isCooldown)
            {
                cooldownMul = (totalAttr.cooldownReduction / 100f) * setting.cooldownReduction;
            }
            else
            {
                cooldownMul = 0f;
            }

            if (skill.isSpellDamage)
            {
                powerMul = (totalAttr.spellAmplification / 100f) * setting.spellAmplification;
            }
            else
            {
                powerMul = 0f;
            }

            // A level-1 skill gets a factor of 1 before multipliers. For example, level 3 with a
            // level weight of 0.5 and a cooldown multiplier of 0.1 gives (1 + 2 * 0.5) * 1.1 =
            // 2.2, which is then weighted by the card rarity below.
            float abilitiesRating = (1f + (levelMul - 1f) * setting.level) * (1f + cooldownMul + powerMul);

            switch (skill.abilityRarity)
            {
                case AbilityRarity.Common:
                    ratingAbilities += setting.commonCard * abilitiesRating;
                    break;
                case AbilityRarity.Rare:
                    ratingAbilities += setting.rareCard * abilitiesRating;
                    break;
                case AbilityRarity.Epic:
                    ratingAbilities += setting.epicCard * abilitiesRating;
                    break;
                case AbilityRarity.Legendary:
                    ratingAbilities += setting.legendaryCard * abilitiesRating;
                    break;
                case AbilityRarity.Immortal:
                    ratingAbilities += setting.immortalCard * abilitiesRating;
                    break;
                case AbilityRarity.Ultimate:
                    ratingAbilities += setting.ultimateCard * abilitiesRating;
                    break;
            }
        }

        totalAttr.powerRating += ratingSurvivability + ratingUtilityConComitant + ratingAbilities;
        // Rounded to a whole number before listeners are notified.
        totalAttr.powerRating = (float)System.Math.Round(totalAttr.powerRating);

        // Listeners are notified before the tutorial override below, so they receive the value
        // computed before the tutorial HP is applied.
        if (OnChangedTotalAttr != null)
        {
            OnChangedTotalAttr(this.totalAttr);
        }

        // In the tutorial, enemies get a fixed HP and a full heal to it, replacing the computed
        // value.
        if (gameObject.CompareTag("Enemy") && TutorialController.instance != null && TutorialController.instance.isTutorial == true)
        {
            totalAttr.maxHP = currentHP = TutorialConstant.TUT_HP_ENEMY;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }

    /// <summary>
    /// Base characters always allow a skill; the method is virtual so derived types can add
    /// conditions.
    /// </summary>
    public virtual bool CanPerformSkillNow(BaseSkill skill, Vector3 skillTargetLocation)
    {
        return true;
    }

    /// <summary>
    /// Returns the new instance, or null for a null prefab, a prefab without BaseSkill, or an id
    /// already present, so calling it twice with one prefab adds only one copy. Skills on
    /// Player-tagged characters target enemies; every other character's skills target players.
    /// </summary>
    public BaseSkill AddSkill(GameObject skillPrefab)
    {
        if (skillPrefab)
        {
            BaseSkill skillTemplate = skillPrefab.GetComponent<BaseSkill>();
            if (skillTemplate && !HasSkill(skillTemplate.id))
            {
                GameObject skillObj = GameObject.Instantiate(skillPrefab);
                skillObj.transform.parent = this.transform;

                BaseSkill skill = skillObj.GetComponent<BaseSkill>();
                skill.validTargetsMask = this.CompareTag("Player") ? ActorType.Enemy : ActorType.Player;
                AbilitySetting.ApplySetting(skill);

                skills.Add(skill);

                return skill;
            }
        }

        return null;
    }

    /// <summary>
    /// Both public overloads reduce to the id and go through the private RemoveSkill.
    /// </summary>
    public void RemoveSkill(GameObject skillPrefab)
    {
        if (skillPrefab != null)
        {
            BaseSkill skillTemplate = skillPrefab.GetComponent<BaseSkill>();
            if (skillTemplate != null)
            {
                RemoveSkill(skillTemplate.id);
            }
        }
    }

    public void RemoveSkill(BaseSkill skill)
    {
        if (skill != null)
        {
            RemoveSkill(skill.id);
        }
    }

    /// <summary>
    /// Removes only the first skill with the id and clears every controller slot that holds that
    /// instance before it is destroyed, so no slot keeps pointing at it.
    /// </summary>
    private void RemoveSkill(int skillId)
    {
        int removeIndex = -1;
        for (int i = 0; i < skills.Count; i++)
        {
            if (skills[i].id == skillId)
            {
                removeIndex = i;
                break;
            }
        }

        if (removeIndex >= 0)
        {
            var skill = skills[removeIndex];
            skills.RemoveAt(removeIndex);

            if (controller.skillSlots != null)
            {
                for (int i = 0; i < controller.skillSlots.Count; i++)
                {
                    if (controller.skillSlots[i].Skill == skill)
                    {
                        controller.skillSlots[i].Clear();
                    }
                }
            }

            GameObject.Destroy(skill);
        }
    }

    /// <summary>
    /// Skills are compared by id, not by instance, so any prefab sharing an id counts as present.
    /// </summary>
    public bool HasSkill(GameObject skillPrefab)
    {
        if (skillPrefab != null)
        {
            BaseSkill skillTemplate = skillPrefab.GetComponent<BaseSkill>();
            if (skillTemplate != null)
            {
                return HasSkill(skillTemplate.id);
            }
        }

        return false;
    }

    public bool HasSKill(BaseSkill skill)
    {
        if (skill != null)
        {
            return HasSkill(skill.id);
        }

        return false;
    }

    /// <summary>
    /// Does a linear search of skills; an id with no match returns false.
    /// </summary>
    public bool HasSkill(int skillId)
    {
        BaseSkill findSkill = skills.Find(r => r.id == skillId);
        if (findSkill != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// With addIfNotFound set, a missing skill is added from the prefab. AddSkill can still return
    /// null, and then this returns null too.
    /// </summary>
    public BaseSkill GetSkill(GameObject skillPrefab, bool addIfNotFound)
    {
        if (skillPrefab != null)
        {
            BaseSkill skillTemplate = skillPrefab.GetComponent<BaseSkill>();
            if (skillTemplate)
            {
                BaseSkill skill = GetSkill(skillTemplate.id);
                if (!skill && addIfNotFound)
                {
                    skill = AddSkill(skillPrefab);
                }
                return skill;
            }
        }

        return null;
    }

    public BaseSkill GetSkill(BaseSkill skill)
    {
        if (skill != null)
        {
            return GetSkill(skill.id);
        }

        return null;
    }

    /// <summary>
    /// Returns the first skill with the id, or null if none exists.
    /// </summary>
    public BaseSkill GetSkill(int skillId)
    {
        return skills.Find(r => r.id == skillId);
    }

    /// <summary>
    /// Needs currWeapon to be set, and checks only the weapon's own active flag, not its parents'.
    /// </summary>
    public bool IsWeaponModelActive()
    {
        return currWeapon.gameObject.activeSelf;
    }

    /// <summary>
    /// The default model is loaded first when none exists, because the comparison below reads
    /// Model.id. The swap happens only when the id differs or the model is not parented here, so a
    /// different instance with the same id that is already a child is kept as is.
    /// </summary>
    public void ChangeCharacterModel(CharacterTransform _model)
    {
        if (Model == null)
        {
            InitDefaultModel();
        }

        if (Model.id != _model.id || Model.transform.parent != this.transform)
        {
            Model = _model;
        }
    }

    /// <summary>
    /// Transformed characters count as ranged whatever weapon they hold; Bow is not in this list.
    /// </summary>
    public bool UsingRangedWeapon()
    {
        return weaponType == WeaponType.Staff || weaponType == WeaponType.Crossbow || weaponType == WeaponType.Rifle || Controller.IsTransformer;
    }

    /// <summary>
    /// True for every weapon type except Axe, including None.
    /// </summary>
    public bool UsingNonChainWeapon()
    {
        return !(weaponType == WeaponType.Axe);
    }

    #region Set Replay
    /// <summary>
    /// Seeds the last and target values with the current transforms so the first replay
    /// interpolation does not start from zero. The model values are seeded only for Player and
    /// Enemy tags, which are the only tags whose model pose is recorded.
    /// </summary>
    public void OnEnable()
    {
        if (!Application.isPlaying)
            return;

        if (Model == null)
            return;
        this.lastPosition = this.targetPosition = transform.localPosition;
        this.lastRotation = this.targetRotation = transform.localRotation;
        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
        {
            this.lastPositionModel = this.targetPositionModel = Model.transform.localPosition;
            this.lastRotationModel = this.targetRotationModel = Model.transform.localRotation;
        }
    }

    /// <summary>
    /// Transformer and true-form models are created on demand during playback and reused while the
    /// replay runs; originalModel holds the model to return to when a transformation ends.
    /// </summary>
    private GameObject transformerModel;
    private GameObject trueformModel;
    private GameObject originalModel;

    /// <summary>
    /// Track whether playback has already switched into each form, so a model swap happens only on
    /// the frame where the recorded flag changes.
    /// </summary>
    private bool triggerTransformer = false;
    private bool triggerTrueform = false;

    private Transform cardReplay;

    /// <summary>
    /// Clears the form state and arms the one-time clone step for the next deserialize. It expects
    /// a child named "PickASpell" with a Canvas; its first child becomes the card shown during
    /// playback, which is hidden until the recording starts it.
    /// </summary>
    public void OnReplayStart()
    {
        this.transformerModel = null;
        this.trueformModel = null;
        this.originalModel = Model.gameObject;

        this.triggerTransformer = false;
        this.triggerTrueform = false;

        this.triggerClone = true;

        foreach (Transform tran in this.transform)
        {
            if (tran.name == "PickASpell")
            {
                tran.GetComponent<Canvas>().enabled = true;
                this.cardReplay = tran.GetChild(0);
            }
        }
        this.cardReplay.gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies the live character's model when its id differs, then its weapon type and equipped
    /// weapon, so a replay clone looks like the character it copies.
    /// </summary>
    private void CloneParent(BaseController baseController)
    {
        if (this.characterId != baseController.Character.characterId)
        {
            GameObject res = SGResourceManager.LoadCharacterPrefabByID(baseController.Character.characterId);
            res.transform.SetParent(this.transform);
            this.ChangeCharacterModel(res.GetComponent<CharacterTransform>());
        }

        this.weaponType = baseController.Character.weaponType;
        this.InitWeapon(baseController.Character.weaponEquippedId);
    }

    public void OnReplayUpdate()
    {
        if (!Application.isPlaying)
            return;

        // Interpolate values
        Vector3 tempPostion = targetPosition;
        Quaternion tempRotation = targetRotation;

        // ReplayTime.Delta is used as the blend factor between the last and target values, so 0
        // shows the last frame and 1 the target.
        tempPostion = Vector3.Lerp(lastPosition, targetPosition, ReplayTime.Delta);
        tempRotation = Quaternion.Lerp(lastRotation, targetRotation, ReplayTime.Delta);

        transform.localPosition = tempPostion;
        transform.localRotation = tempRotation;

        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
        {

            // Interpolate values
            Vector3 tempPostionModel = targetPositionModel;
            Quaternion tempRotationModel = targetRotationModel;

            tempPostionModel = Vector3.Lerp(lastPositionModel, targetPositionModel, ReplayTime.Delta);
            tempRotationModel = Quaternion.Lerp(lastRotationModel, targetRotationModel, ReplayTime.Delta);

            Model.transform.localPosition = tempPostionModel;
            Model.transform.localRotation = tempRotationModel;

            // Four HUD skill slots are replayed. Each Vector3 packs the slot's x and y position,
            // with its CanvasGroup alpha in z, and the slot keeps its own z.
            for (int i = 0; i < 4; ++i)
            {
                Vector3 tempPostionSkill = targetPositionSkill[i];

                tempPostionSkill = Vector3.Lerp(lastPositionSkill[i], targetPositionSkill[i], ReplayTime.Delta);

                if (this.CompareTag("Player"))
                {
                    MainGameUI.Instance.hudPlayer.Objs_Skills[i].transform.localPosition = new Vector3(tempPostionSkill.x, tempPostionSkill.y, MainGameUI.Instance.hudPlayer.Objs_Skills[i].transform.localPosition.z);
                    MainGameUI.Instance.hudPlayer.Objs_Skills[i].GetComponent<CanvasGroup>().alpha = tempPostionSkill.z;
                }
                else if (this.CompareTag("Enemy"))
                {
                    MainGameUI.Instance.hudEnemy.Objs_Skills[i].transform.localPosition = new Vector3(tempPostionSkill.x, tempPostionSkill.y, MainGameUI.Instance.hudEnemy.Objs_Skills[i].transform.localPosition.z);
                    MainGameUI.Instance.hudEnemy.Objs_Skills[i].GetComponent<CanvasGroup>().alpha = tempPostionSkill.z;
                }
            }
        }
    }

    /// <summary>
    /// Both last and target are set, so the spawned object starts still at the given pose.
    /// </summary>
    public void OnReplaySpawned(Vector3 position, Quaternion rotation)
    {
        this.lastPosition = this.targetPosition = position;
        this.lastRotation = this.targetRotation = rotation;
    }

    /// <summary>
    /// Write order must match OnReplayDeserialize read for read: shadow flag, pose, and then for
    /// Player or Enemy the four HUD slots, IK flag, model pose, stats block, form flags, counter
    /// and card events. The alpha strike flag comes last and is read only by
    /// OnReplayDeserializeVer1.
    /// </summary>
    public void OnReplaySerialize(ReplayState state)
    {
        if (!Application.isPlaying)
            return;

        state.Write(this.Controller.IsLivingShadow);

        state.Write((Vector3)this.transform.localPosition);
        state.Write((Quaternion)this.transform.localRotation);

        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
        {
            if (this.CompareTag("Player"))
            {
                for (int i = 0; i < 4; ++i)
                {
                    Vector3 tempVector = MainGameUI.Instance.hudPlayer.Objs_Skills[i].transform.localPosition;
                    Vector3 tempPostionSkill = new Vector3(tempVector.x, tempVector.y, MainGameUI.Instance.hudPlayer.Objs_Skills[i].GetComponent<CanvasGroup>().alpha);

                    state.Write((Vector3)tempPostionSkill);
                }
            }
            else if (this.CompareTag("Enemy"))
            {
                for (int i = 0; i < 4; ++i)
                {
                    Vector3 tempVector = MainGameUI.Instance.hudEnemy.Objs_Skills[i].transform.localPosition;
                    Vector3 tempPostionSkill = new Vector3(tempVector.x, tempVector.y, MainGameUI.Instance.hudEnemy.Objs_Skills[i].GetComponent<CanvasGroup>().alpha);

                    state.Write((Vector3)tempPostionSkill);
                }
            }

            // Player and Enemy characters need IkHands set, because its enabled flag is written
            // without a check.
            state.Write((bool)this.Controller.IkHands.enabled);
            state.Write((Vector3)this.Model.transform.localPosition);
            state.Write((Quaternion)this.Model.transform.localRotation);

            // Objects named as a clone or living shadow skip HP, fury and cooldowns.
            if (!this.gameObject.name.Contains("Clone") && !this.gameObject.name.Contains("LivingShadow"))
            {
                state.Write((int)this.currentHP);
                state.Write((int)this.totalAttr.maxHP);

                // The max fury value is written only once, on the first frame with innate skills.
                // That frame writes false and then the max; later frames write true and no max,
                // and the reader keeps the value it read first.
                state.Write((bool)this.Controller.haveInnateSkill);
                if (this.Controller.haveInnateSkill)
                {
                    state.Write((float)this.totalAttr.furyPower);
                    state.Write((bool)this.haveWriteMaxFury);
                    if (!this.haveWriteMaxFury)
                    {
                        this.haveWriteMaxFury = true;
                        state.Write(SGConfigManager.configInnatePower.GetConfigById(0).maxFury);
                    }
                }

                // Innate skills are left out, so this writes one float per non-innate skill. The
                // reader skips innate skills the same way, so both sides stay aligned.
                for (int i = 0; i < this.skills.Count; i++)
                {
                    if (this.skills[i].targetType != AbilityTargetType.Innate)
                        state.Write((float)this.skills[i].cooldownTimer);
                }
            }

            state.Write((bool)this.controller.IsTransformer);
            state.Write((bool)this.controller.IsTrueForm);

            // The counter is written and then reset to 1, so each higher count is recorded in one
            // frame only; playback reacts only to values of 2 or more.
            state.Write((int)this.controller.countDingDingDing);
            this.controller.countDingDingDing = 1;

            // Card events are one-shot flags, written and then cleared, so each appears in a
            // single frame. A stop event is followed by the card value.
            state.Write((bool)this.controller.startChangeCard);
            if (this.controller.startChangeCard) this.controller.startChangeCard = false;

            state.Write((bool)this.controller.stopChangeCard);
            if (this.controller.stopChangeCard)
            {
                this.controller.stopChangeCard = false;
                state.Write((int)this.controller.currentCard);
            }

            state.Write((bool)this.controller.hideChangeCard);
            if (this.controller.hideChangeCard)
                this.controller.hideChangeCard = false;
        }
        state.Write((bool)this.Controller.IsAlphaStrike);
    }

    /// <summary>
    /// triggerClone is true until the first deserialize after OnReplayStart; maxFuryPowerGlobal
    /// keeps the recorded max fury between frames.
    /// </summary>
    private bool triggerClone = true;
    private bool haveWriteMaxFury = false;
    private float maxFuryPowerGlobal;

    /// <summary>
    /// OnReplayReset runs first, moving the previous targets into the last values, so the values
    /// read below become the new endpoints for OnReplayUpdate.
    /// </summary>
    public void OnReplayDeserialize(ReplayState state)
    {
        if (!Application.isPlaying)
            return;

        this.OnReplayReset();

        // On the first frame, a Player or Enemy whose name marks it as a clone copies the model
        // and weapon of the matching live controller.
        if (this.triggerClone)
        {
            this.triggerClone = false;
            if (this.CompareTag("Player") || this.CompareTag("Enemy"))
            {
                if (this.gameObject.name.Contains("Clone"))
                {
                    if (this.CompareTag("Player"))
                    {
                        this.CloneParent(GameController.Instance.player);
                    }
                    else
                    {
                        this.CloneParent(GameController.Instance.enemy);
                    }
                }
            }
        }

        bool tempLivingShadow = state.ReadBool();
        // The shadow material is applied once, the first time the recorded flag is true; it is not
        // reverted if the flag later turns false.
        if (tempLivingShadow && this.triggerLivingShadow)
        {
            this.triggerLivingShadow = false;
            foreach (Transform tran in this.transform)
            {
                // Children whose names mark them as rig bones are skipped; a child with its own
                // renderer is recolored directly, and otherwise its subtree is searched.
                if (!(tran.name.Contains("Motion") || tran.name.Contains("Pelvis") || tran.name.Contains("Root") || tran.name.Contains("Rig")))
                {
                    if (tran.GetComponent<Renderer>() != null)
                    {
                        tran.GetComponent<Renderer>().material = UltimateReplay.ReplayManager.Instance.shadowMaterial;
                    }
                    else
                    {
                        LoopSetMaterial(tran, UltimateReplay.ReplayManager.Instance.shadowMaterial);
                    }
                }
            }
        }

        this.targetPosition = state.ReadVec3();
        this.targetRotation = state.ReadQuat();

        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
        {
            for (int i = 0; i < 4; ++i)
            {
                // The four slot vectors are read in the order they were written and are applied
                // gradually by OnReplayUpdate.
                this.targetPositionSkill[i] = state.ReadVec3();
            }

            this.Controller.IkHands.enabled = state.ReadBool();

            this.targetPositionModel = state.ReadVec3();
            this.targetRotationModel = state.ReadQuat();

            // Read only for objects not named as clones, matching the writer's block.
            if (!this.gameObject.name.Contains("Clone"))
            {
                this.currentHP = state.Read32();
                this.totalAttr.maxHP = state.Read32();

                if (this.CompareTag("Player"))
                {
                    MainGameUI.Instance.hudPlayer.SetHP(this.currentHP, this.totalAttr.maxHP);
                }
                else if (this.CompareTag("Enemy"))
                {
                    MainGameUI.Instance.hudEnemy.SetHP(this.currentHP, this.totalAttr.maxHP);
                }

                bool haveInnateSkill = state.ReadBool();
                if (haveInnateSkill)
                {
                    float furyPower = state.ReadFloat();
                    // False means this is the first frame with fury, so the max value follows. The
                    // HUD gets fury as a fraction of that max: 50 fury with a max of 100 shows
                    // 0.5.
                    bool writeFirst = state.ReadBool(); //! when write first time.
                    if (!writeFirst)
                    {
                        maxFuryPowerGlobal = state.ReadFloat();
                    }
                    //Set Fury UI
                    MainGameUI.Instance.SetInnatePowerValue(furyPower / this.maxFuryPowerGlobal, this.CompareTag("Player"));
                }

                // Reads one cooldown per non-innate skill and refreshes slot i, so skillSlots must
                // hold at least as many entries as skills, and in the same order.
                for (int i = 0; i < this.skills.Count; i++)
                {
                    if (this.skills[i].targetType != AbilityTargetType.Innate)
                        this.skills[i].cooldownTimer = state.ReadFloat();
                    this.controller.skillSlots[i].Update();
                }

            }

            // Entering the transformer form creates its model once and reuses it afterwards.
            // Leaving it restores the model saved at replay start, or the current one if none was
            // saved.
            bool tempIsTransformer = state.ReadBool();
            if (tempIsTransformer && !this.triggerTransformer)
            {
                this.triggerTransformer = true;
                if (this.transformerModel == null)
                {
                    this.transformerModel = GameObject.Instantiate(UltimateReplay.ReplayManager.Instance.prefabsTransformer);
                    this.transformerModel.transform.SetParent(this.transform);
                }

                this.ChangeCharacterModel(this.transformerModel.GetComponent<CharacterTransform>());
            }
            else if (!tempIsTransformer && this.triggerTransformer)
            {
                this.triggerTransformer = false;

                if (this.originalModel == null)
                {
                    this.originalModel = Model.gameObject;
                }

                this.ChangeCharacterModel(this.originalModel.GetComponent<CharacterTransform>());
            }

            // Only the switch into true form is handled; the trueform model stays until another
            // model change happens.
            bool tempIsTrueform = state.ReadBool();
            if (tempIsTrueform && !this.triggerTrueform)
            {
                this.triggerTrueform = true;
                if (this.trueformModel == null)
                {
                    this.trueformModel = GameObject.Instantiate(UltimateReplay.ReplayManager.Instance.prefabsTrueform);
                    this.trueformModel.transform.SetParent(this.transform);
                }

                this.ChangeCharacterModel(this.trueformModel.GetComponent<CharacterTransform>());
            }

            // Values below 2 are the reset value written after each recorded frame, so they show
            // nothing.
            int tempCountDingDingDing = state.Read32();
            if (tempCountDingDingDing >= 2)
            {
                this.controller.ShowDingDingDing(tempCountDingDingDing);
            }

            // Start and stop are both read before either is acted on, and the card value is read
            // only after a stop, matching the write order.
            bool tempStartChangeCard = state.ReadBool();
            bool tempStopChangeCard = state.ReadBool();
            if (tempStartChangeCard)
            {
                this.cardReplay.gameObject.SetActive(true);
                this.cardReplay.GetComponent<PickASpellCard>().Start();
            }

            if (tempStopChangeCard)
            {
                this.cardReplay.GetComponent<PickASpellCard>().StopAllCoroutines();

                int tempCardValue = state.Read32();
                this.cardReplay.GetComponent<PickASpellCard>().ForceSetImg(tempCardValue);
            }

            bool tempHideChangeCard = state.ReadBool();
            if (tempHideChangeCard)
            {
                this.cardReplay.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reads the extended record: the base fields first, then the trailing alpha strike flag. The
    /// alpha strike material is applied once, using the same child filtering as the living shadow
    /// material.
    /// </summary>
    public void OnReplayDeserializeVer1(ReplayState state)
    {
        this.OnReplayDeserialize(state);

        bool tempAlphaStrike = state.ReadBool();
        if (tempAlphaStrike && this.triggerAlphaStrike)
        {
            this.triggerAlphaStrike = false;
            foreach (Transform tran in this.transform)
            {
                if (!(tran.name.Contains("Motion") || tran.name.Contains("Pelvis") || tran.name.Contains("Root") || tran.name.Contains("Rig")))
                {
                    if (tran.GetComponent<Renderer>() != null)
                    {
                        tran.GetComponent<Renderer>().material = UltimateReplay.ReplayManager.Instance.alphaStrikeShadowMaterial;
                    }
                    else
                    {
                        LoopSetMaterial(tran, UltimateReplay.ReplayManager.Instance.alphaStrikeShadowMaterial);
                    }
                }
            }
        }
    }

    /// <summary>
    /// One-shot guards so each material swap happens only once per character.
    /// </summary>
    private bool triggerLivingShadow = true;
    private bool triggerAlphaStrike = true;

    /// <summary>
    /// Pausing currently changes nothing for this character.
    /// </summary>
    public void OnReplayPlayPause(bool paused)
    {
        if (paused == true)
        {
        }
    }

    /// <summary>
    /// Snaps each last value to its target, so interpolation restarts from the pose most recently
    /// reached.
    /// </summary>
    public void OnReplayReset()
    {
        this.lastPosition = this.targetPosition;
        this.lastRotation = this.targetRotation;

        if (this.CompareTag("Player") || this.CompareTag("Enemy"))
        {
            this.lastPositionModel = this.targetPositionModel;
            this.lastRotationModel = this.targetRotationModel;

            for (int i = 0; i < 4; ++i)
            {
                this.lastPositionSkill[i] = this.targetPositionSkill[i];
            }
        }
    }

    /// <summary>
    /// Four entries each, matching the four HUD skill slots read and written in the replay loops.
    /// </summary>
    List<Vector3> lastPositionSkill = new List<Vector3>() { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
    List<Vector3> targetPositionSkill = new List<Vector3>() { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };

    Vector3 lastPosition = Vector3.zero;
    Vector3 targetPosition = Vector3.zero;
    Quaternion lastRotation = Quaternion.identity;
    Quaternion targetRotation = Quaternion.identity;

    Vector3 lastPositionModel = Vector3.zero;
    Vector3 targetPositionModel = Vector3.zero;
    Quaternion lastRotationModel = Quaternion.identity;
    Quaternion targetRotationModel = Quaternion.identity;

    /// <summary>
    /// Recurses through the children. A child with a renderer and no particle system gets the
    /// material and is not searched further; any other child, particle systems included, is
    /// searched instead.
    /// </summary>
    void LoopSetMaterial(Transform tran, Material material)
    {
        foreach (Transform trans in tran)
        {
            if (trans.GetComponent<Renderer>() != null && trans.GetComponent<ParticleSystem>() == null)
            {
                trans.GetComponent<Renderer>().material = material;
            }
            else
            {
                LoopSetMaterial(trans, material);
            }
        }
    }
    #endregion
}
