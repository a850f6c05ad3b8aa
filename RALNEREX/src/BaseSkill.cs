using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every ability. Use starts the cooldown and the cast; base.OnCastingSkill starts the
/// timers (a skill may call it late, e.g. after sheathing its weapon); when castTimer runs out
/// OnPerformSkill runs, and the skill is done when performTimer runs out.
/// </summary>
public class BaseSkill : MonoBehaviour
{
    public enum TargetingMechanic
    {
        AtTargeted,
        AroundTargeted,
        AroundOwner,
        AroundLocation
    }

    [Serializable]
    public class SkillEffect
    {
        public GameObject onCastingFx;
        public GameObject finishedCastFx;
        public GameObject projectilePrefab;
    }

    [Serializable]
    public class StatusEffectInfo
    {
        public BaseStatusEffect seInstance;
        public float duration;
        public float value;
    }

    [Header("<====Info====>")]
    public int id;
    public int level = 1;
    public string displayName = string.Empty;
    public string iconName = string.Empty;
    public AbilityRarity abilityRarity;
    public AbilityTargetType targetType;
    public TargetingMechanic targetMech;
    public ActorType validTargetsMask = ActorType.Enemy;
    public bool passiveSkill;
    public bool isSummmon;
    public bool isSpellDamage;
    public bool isCooldown = true;
    public bool isTesting;

    [Header("<====Stats====>")]
    public float castRange = 5f;
    public float radius;
    public int maxTargets;
    public float timeCast;
    public float timeCooldown = 10f;
    public float skillDuration;
    public int baseDamage;
    public bool canBeInterrupted = true;
    public bool ownerCanInterrupt;
    public bool canMoveInCasting;
    public List<StatusEffectInfo> statusEffect = new List<StatusEffectInfo>();
    public SkillEffect skillEffect = new SkillEffect();

    [Header("<====Animations and sounds====>")]
    public AnimTriggerInfo[] animCastingInfo = new AnimTriggerInfo[0];
    public AnimTriggerInfo[] animPerformInfo = new AnimTriggerInfo[0];
    public AudioClip performSoundClip;
    public AudioClip finishedPerformSoundClip;

    [HideInInspector] public float castTimer;
    [HideInInspector] public float performTimer;
    [HideInInspector] public float cooldownTimer;
    [HideInInspector] public bool timersRunning;
    [HideInInspector] public bool beInterrupted;
    [HideInInspector] public bool stopCoolDown;
    [HideInInspector] public bool isWeaponModelDeactive;
    /// <summary>While set, a finished cooldown waits: the skill is not ready (fixed-order mode).</summary>
    [HideInInspector] public bool QueueCooldown;
    [NonSerialized] public Dictionary<string, string> specification = new Dictionary<string, string>();

    protected ActionTargetInfo actTargetInfo;
    public ActionTargetInfo ActTargetInfo { get { return actTargetInfo; } }

    public event Action<BaseSkill> OnSkillCasting;
    public event Action<BaseSkill> OnCooldownDone;

    bool isCasting;
    bool isPerforming;
    bool cooldownPending;

    public bool IsCasting { get { return isCasting; } }
    public bool IsPerforming { get { return isPerforming; } }
    public bool IsCoolingDown { get { return cooldownTimer > 0; } }
    public bool IsReady { get { return !isCasting && !isPerforming && cooldownTimer <= 0 && !QueueCooldown; } }

    public Texture2D GetIcon { get { return SGResourceManager.GetAbilityIconTex(iconName); } }
    public Sprite GetSpriteIcon { get { return SGResourceManager.GetAbilityIcon(iconName); } }
    public Sprite GetCooldownIcon { get { return SGResourceManager.GetAbilityIcon(iconName + "_cooldown") ?? GetSpriteIcon; } }

    BaseCharacter OwnerCharacter
    {
        get { return actTargetInfo != null && actTargetInfo.self != null ? actTargetInfo.self.GetComponent<BaseCharacter>() : null; }
    }

    /// <summary>
    /// Resets the description table and takes cooldown, cast time and ranges of this level from
    /// ConfigAbilityStats, where the record has them; the perform time (skillDuration) is the
    /// prefab's, as the config's duration is a shown stat that an ability reads itself where it
    /// needs it (ShacklesSkill). Subclasses then add their lines.
    /// </summary>
    public virtual void LoadStatDefault()
    {
        specification = new Dictionary<string, string>();
        ConfigAbilityStatsRecord record = SGConfigManager.configAbilityStats != null ? SGConfigManager.configAbilityStats.GetConfigByid(id) : null;
        Dictionary<string, BaseStat> stats = record != null ? record.GetDicStatByLevel(level) : null;
        if (stats == null)
        {
            return;
        }
        BaseStat stat;
        if (stats.TryGetValue(StatAbilityAndEquipment.Cooldown, out stat)) timeCooldown = stat.Value;
        if (stats.TryGetValue(StatAbilityAndEquipment.CastTime, out stat)) timeCast = stat.Value;
        if (stats.TryGetValue(StatAbilityAndEquipment.CastRange, out stat)) castRange = stat.Value;
        if (stats.TryGetValue(StatAbilityAndEquipment.EffectRange, out stat)) radius = stat.Value;
    }

    /// <summary>
    /// Starts the skill on the given targets: the first target becomes actTargetInfo.targeted (or
    /// the owner's current target). A skill that is not ready only records the targets.
    /// </summary>
    public void Use(GameObject self, List<GameObject> targets, Vector3 location)
    {
        actTargetInfo = new ActionTargetInfo();
        actTargetInfo.self = self;
        actTargetInfo.targets = targets ?? new List<GameObject>();
        actTargetInfo.targeted = actTargetInfo.targets.Count > 0 ? actTargetInfo.targets[0] : null;
        BaseController owner = self != null ? self.GetComponent<BaseController>() : null;
        if (actTargetInfo.targeted == null && owner != null)
        {
            actTargetInfo.targeted = owner.TargetObj;
        }
        if (!IsReady)
        {
            return;
        }

        beInterrupted = false;
        isWeaponModelDeactive = false;
        cooldownTimer = timeCooldown;
        cooldownPending = true;
        castTimer = timeCast;
        performTimer = skillDuration;
        timersRunning = false;
        isCasting = true;
        isPerforming = false;
        OnCastingSkill();
    }

    /// <summary>Starts the cast timer, plays the casting animations and tells the listeners.</summary>
    protected virtual void OnCastingSkill()
    {
        timersRunning = true;
        BaseCharacter owner = OwnerCharacter;
        if (owner != null && owner.OnAboutUseSkill != null)
        {
            owner.OnAboutUseSkill(this, false);
        }
        if (OnSkillCasting != null)
        {
            OnSkillCasting(this);
        }
    }

    /// <summary>Plays the perform animations and sound.</summary>
    protected virtual void OnPerformSkill()
    {
        BaseCharacter owner = OwnerCharacter;
        if (owner != null && owner.OnAboutUseSkill != null)
        {
            owner.OnAboutUseSkill(this, true);
        }
    }

    protected virtual void OnBeInterrupted()
    {
    }

    protected virtual void Update()
    {
        if (cooldownTimer > 0 && !stopCoolDown)
        {
            cooldownTimer = Mathf.Max(0, cooldownTimer - Time.deltaTime);
        }
        if (cooldownPending && cooldownTimer <= 0 && !QueueCooldown)
        {
            cooldownPending = false;
            if (OnCooldownDone != null)
            {
                OnCooldownDone(this);
            }
        }

        if (!timersRunning)
        {
            return;
        }
        if (isCasting)
        {
            castTimer -= Time.deltaTime;
            if (castTimer <= 0)
            {
                castTimer = 0;
                isCasting = false;
                isPerforming = true;
                OnPerformSkill();
            }
        }
        else if (isPerforming)
        {
            performTimer -= Time.deltaTime;
            if (performTimer <= 0)
            {
                performTimer = 0;
                isPerforming = false;
                timersRunning = false;
                if (finishedPerformSoundClip != null)
                {
                    SfxController.Sound.PlayOneShotReplay(finishedPerformSoundClip);
                }
                BaseCharacter owner = OwnerCharacter;
                if (owner != null && owner.OnDoneUseSkill != null)
                {
                    owner.OnDoneUseSkill(this);
                }
            }
        }
    }

    /// <summary>Whether the AI may use the skill on target now; skills narrow it.</summary>
    public virtual bool CanPerform(BaseController self, BaseController target)
    {
        return true;
    }

    /// <summary>Interrupts a cast or perform in progress; the cooldown keeps running.</summary>
    public virtual void Stop()
    {
        if (!isCasting && !isPerforming)
        {
            return;
        }
        beInterrupted = true;
        isCasting = false;
        isPerforming = false;
        timersRunning = false;
        castTimer = 0;
        performTimer = 0;
        OnBeInterrupted();
        BaseCharacter owner = OwnerCharacter;
        if (owner != null && owner.OnInterruptedSkill != null)
        {
            owner.OnInterruptedSkill(this);
        }
    }

    /// <summary>Ends a preview run (ability demo, match end): stops the skill and clears its cooldown.</summary>
    public void StopPreview()
    {
        Stop();
        StopAllCoroutines();
        SetCooldownDone();
    }

    public void SetCooldownDone()
    {
        cooldownTimer = 0;
        QueueCooldown = false;
        cooldownPending = true;
    }

    public void ForceStartCooldown()
    {
        cooldownTimer = timeCooldown;
        cooldownPending = true;
    }

    /// <summary>
    /// Copies a status effect template with this skill's duration and value for entry id, so each
    /// hit gets its own timers.
    /// </summary>
    public virtual BaseStatusEffect ConvertStatusEffect(BaseStatusEffect effect, int id)
    {
        if (effect == null)
        {
            return null;
        }
        BaseStatusEffect copy = Instantiate(effect);
        if (id >= 0 && id < statusEffect.Count)
        {
            copy.duration = statusEffect[id].duration;
            copy.value = statusEffect[id].value;
        }
        return copy;
    }

    public BaseStatusEffect ConvertStatusEffect(BaseStatusEffect effect)
    {
        return ConvertStatusEffect(effect, statusEffect.FindIndex(r => r.seInstance == effect));
    }

    /// <summary>
    /// A target is valid when it is alive and targetable and its side (by tag; a Skeleton counts
    /// for its owner's side, the caster itself as Self) is in validTargetsMask.
    /// </summary>
    public bool IsValidTarget(GameObject target)
    {
        if (target == null)
        {
            return false;
        }
        BaseController ctrl = target.GetComponent<BaseController>();
        if (ctrl == null || ctrl.Character == null || ctrl.Character.IsDied || !ctrl.Character.canBeTargeted)
        {
            return false;
        }
        return validTargetsMask == ActorType.None || (SideOf(target) & validTargetsMask) != 0;
    }

    ActorType SideOf(GameObject go)
    {
        if (go == Owner)
        {
            return ActorType.Self;
        }
        string side = go.CompareTag("Skeleton") ? go.GetComponent<BaseController>().tagOwner : go.tag;
        return side == "Player" ? ActorType.Player : side == "Enemy" ? ActorType.Enemy : ActorType.Neutral;
    }

    /// <summary>The caster: the object of the last Use, else the character this skill is parented to.</summary>
    GameObject Owner
    {
        get { return actTargetInfo != null && actTargetInfo.self != null ? actTargetInfo.self : transform.parent != null ? transform.parent.gameObject : gameObject; }
    }

    /// <summary>The target first (if valid), then the other foes of the owner within radius of pos.</summary>
    public List<GameObject> FindTargetsAround(Vector3 pos, GameObject target)
    {
        List<GameObject> result = new List<GameObject>();
        if (target != null && (targetMech == TargetingMechanic.AtTargeted || IsValidTarget(target)))
        {
            result.Add(target);
        }
        if (targetMech != TargetingMechanic.AtTargeted && radius > 0)
        {
            foreach (GameObject go in FindFoesAround(pos))
            {
                if (!result.Contains(go) && (maxTargets <= 0 || result.Count < maxTargets))
                {
                    result.Add(go);
                }
            }
        }
        return result;
    }

    /// <summary>The live, targetable characters of the other side within radius of pos (an empty list if none).</summary>
    public List<GameObject> FindTargetsAround(Vector3 pos)
    {
        return FindFoesAround(pos);
    }

    List<GameObject> FindFoesAround(Vector3 pos)
    {
        GameObject owner = Owner;
        List<GameObject> result = new List<GameObject>();
        pos.y += 1000f;
        foreach (RaycastHit hit in Physics.SphereCastAll(pos, radius, Vector3.down, 2000f))
        {
            GameObject go = hit.collider.gameObject;
            BaseCharacter character = go.GetComponent<BaseCharacter>();
            if (character == null || go == owner || result.Contains(go) || !character.canBeTargeted || character.IsRevive || character.IsDied)
            {
                continue;
            }
            string side = go.CompareTag("Skeleton") ? go.GetComponent<BaseController>().tagOwner : go.tag;
            if (side != owner.tag)
            {
                result.Add(go);
            }
        }
        return result;
    }
}
