/*
 * Keeps one persistent instance that decides how skill cooldowns behave for each character in a
 * match. InitCharacter puts a controller's non-innate skills into a per-controller queue, hooks
 * their casting and cooldown-done events, and sets the starting cooldown state for the current
 * mode. In FixedOrderLoop the queue head is the skill made ready while the others are forced into
 * cooldown and held, and each cast rotates the queue and releases the hold on the next active
 * skill. In Elixir, casting spends a point pool on the controller, and CheckCanUseSkill and
 * GetCooldownTimerUI read that pool instead of per-skill timers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkillCooldownManager : MonoBehaviour
{
    public enum CooldownType {
        Default = 0,
        Elixir,
        FixedOrderLoop
    }
    /// <summary>
    /// Read by every switch below. The Instance getter overwrites it on each access while a
    /// GameController exists outside test gameplay, so a mode picked through OnChooseCooldownMode
    /// lasts only until the next Instance read under those conditions.
    /// </summary>
    public CooldownType cooldownType;

    private static SkillCooldownManager _Instance;

    /// <summary>
    /// One queue per registered controller, in slot order with Innate skills dropped and null slots
    /// kept, so rotation counts them too. In FixedOrderLoop the head is the skill currently due.
    /// </summary>
    private Dictionary<BaseController, Queue<BaseSkill>> SkillsByController = new Dictionary<BaseController, Queue<BaseSkill>>();

    public bool UseDefaultBehavior
    {
        get
        {
            return cooldownType == CooldownType.Default || cooldownType == CooldownType.Elixir;
        }
    }

    public static SkillCooldownManager Instance
    {
        get
        {
            // Auto 1v1 and PvE outside ability demos use the fixed rotation, and every other mode
            // with a live GameController is set back to Default.
            if (ManualSingletonMono<GameController>.Instance != null && !ManualSingletonMono<GameController>.Instance.isSceneTestGamePlay)
            {
                if (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO || Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_PVE)
                {
                    if (!ManualSingletonMono<GameController>.Instance.isDemoAbility)
                        _Instance.cooldownType = CooldownType.FixedOrderLoop;
                    else
                        _Instance.cooldownType = CooldownType.Default;
                }
                else
                    _Instance.cooldownType = CooldownType.Default;
            }
            return _Instance;
        }
    }

    #region Initialize

    void Awake()
    {
        if (_Instance != null)
        {
            // In test scenes the newest copy wins: after DestroyImmediate the old instance
            // compares equal to null under Unity's overloaded ==, so the recursive Awake takes the
            // else branch and registers this one.
            if (SceneManager.GetActiveScene().name.Contains("scene_test"))
            {
                DestroyImmediate(_Instance.gameObject);
                Awake();
            }
            else
                DestroyImmediate(this.gameObject);
        }
        else
        {
            _Instance = this;
            _Instance.cooldownType = CooldownType.Default;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public void InitCharacter(BaseController controller)
    {
        // Living shadows and ability demos are left out of cooldown handling and get no queue
        // entry.
        if (ManualSingletonMono<GameController>.Instance == null || ManualSingletonMono<GameController>.Instance.isDemoAbility || controller.IsLivingShadow)
            return;

        // Assignment rather than +=, so any earlier handler on the controller is replaced.
        controller.OnStartUseSkill = OnPlayerStartUseSkill;

        controller.skillSlots.ForEach((x) =>
        {
            if (x != null && x.Skill != null)
            {
                x.FuncGetCooldownTimerUI = () => GetCooldownTimerUI(controller, x.Skill);
            }
        });

        // Prunes destroyed controllers before Add, but Add still throws if this same controller is
        // already registered, so each controller must be initialized once.
        CleanDictionarySkills();

        var mySkills = new Queue<BaseSkill>(controller.skillSlots.ConvertAll(x => x.Skill).Where(x => x == null || x.targetType != AbilityTargetType.Innate));
        SkillsByController.Add(controller, mySkills);

        if (mySkills.Count == 0)
            return;

        mySkills.ToList().ForEach((x) =>
        {
            if (x != null && x.targetType != AbilityTargetType.Passive)
            {
                x.OnSkillCasting += OnSkillCasting;
                x.OnCooldownDone += OnSkillCooldownDone;
            }
        });

        // A queue holding only nulls and passives has nothing to rotate or charge, so no mode
        // setup runs.
        if (!mySkills.Any(x => x != null && x.targetType != AbilityTargetType.Passive))
            return;

        switch (cooldownType)
        {
            case CooldownType.Default:
                break;

            case CooldownType.Elixir:
                var settingElixir = AbilitySetting.GetCurrentSetting();

                // The controller starts with the configured point pool, and each active skill is
                // put into cooldown with its hold cleared, so readiness comes from points instead.
                controller.CooldownPointCurrent = settingElixir.CooldownPointStart;
                controller.CooldownPointMax = settingElixir.CooldownPointMax;

                mySkills.ToList().ForEach((x) =>
                {
                    if (x != null && x.targetType != AbilityTargetType.Passive)
                    {
                        controller.ForceSkillStartCooldown(x);
                        x.QueueCooldown = false;
                    }
                });

                break;

            case CooldownType.FixedOrderLoop:
                // Rotates until the head is the first non-null, non-passive skill. Example:
                // [passive P, A, B] becomes [A, B, P]. The check above guarantees such a skill
                // exists within Count steps.
                for (int i = 0; i < mySkills.Count; i++)
                {
                    var skillFirst = mySkills.Peek();

                    if (skillFirst != null && skillFirst.targetType != AbilityTargetType.Passive)
                        break;
                    else
                    {
                        mySkills.Dequeue();
                        mySkills.Enqueue(skillFirst);
                    }
                }

                // Except returns distinct elements and leaves out only the head. Continuing the
                // example, B starts its cooldown while A is forced ready and set as the next
                // skill.
                var otehrSkills = mySkills.Except(new List<BaseSkill>() { mySkills.Peek() }).ToList();

                otehrSkills.Where(x => x != null && x.targetType != AbilityTargetType.Passive).ToList().ForEach((x) =>
                {
                    controller.ForceSkillStartCooldown(x);
                });

                var firstSkill = mySkills.Peek();
                controller.ForceSkillCooldownDone(firstSkill);
                controller.SetNextSkill(firstSkill);
                break;
        }
    }

    #endregion

    #region Default OnCastingSkill and OnCooldownDone

    void OnSkillCasting(BaseSkill aSkill)
    {
        if (aSkill == null || aSkill.ActTargetInfo == null || aSkill.ActTargetInfo.self == null)
            return;

        var controller = aSkill.ActTargetInfo.self.GetComponent<BaseController>();
        if (controller == null)
            return;

        // TryGetValue sets the queue to null for an unregistered controller, so its skills are
        // ignored.
        var mySkills = new Queue<BaseSkill>();
        SkillsByController.TryGetValue(controller, out mySkills);
        if (mySkills == null || mySkills.Count == 0)
            return;

        switch (cooldownType)
        {
            case CooldownType.Default:
                break;

            case CooldownType.FixedOrderLoop:
                // Every other active skill still cooling down is held, and the rotation below
                // releases only the one that becomes due.
                mySkills.ToList().ForEach((x) =>
                {
                    if (x != null && x.targetType != AbilityTargetType.Passive && x.IsCoolingDown)
                        x.QueueCooldown = true;
                });

                StartCoroutine(CheckAndDelaySkillCooldown(mySkills, AbilitySetting.GetCurrentSetting().DelayCooldown));
                break;
        }
    }

    /// <summary>
    /// Assumes the cast skill is at the head: it moves to the back and the new head is released.
    /// Null or passive heads are skipped one per delay. Example: casting B in [B, P, A] gives [P,
    /// A, B]; P is passive, so after DelayCooldown the queue becomes [A, B, P] and A is released.
    /// </summary>
    IEnumerator CheckAndDelaySkillCooldown(Queue<BaseSkill> mySkills, float delay)
    {
        var peek = mySkills.Peek();
        mySkills.Dequeue();
        mySkills.Enqueue(peek);

        var peekNow = mySkills.Peek();

        if (peekNow == null || peekNow.targetType == AbilityTargetType.Passive)
        {
            yield return new WaitForSeconds(delay);
            StartCoroutine(CheckAndDelaySkillCooldown(mySkills, delay));
        }
        else
            peekNow.QueueCooldown = false;
    }

    void OnSkillCooldownDone(BaseSkill aSkill)
    {
        // In FixedOrderLoop a skill that finishes cooling down drops its hold, and Elixir has no
        // case here.
        switch (cooldownType)
        {
            case CooldownType.Default:
                break;

            case CooldownType.FixedOrderLoop:
                aSkill.QueueCooldown = false;
                break;
        }
    }

    #endregion

    #region Handle On Cast Skill Action

    public void OnPlayerStartUseSkill(BaseController player, BaseSkill skill)
    {
        switch (cooldownType)
        {
            case CooldownType.Default:
                break;

            case CooldownType.Elixir:
                // Points are spent only when the pool covers the full cost, and otherwise nothing
                // is deducted. Example: 10 points and a cost of 4 leave 6.
                if (player.CooldownPointCurrent >= skill.timeCooldown)
                    player.CooldownPointCurrent -= skill.timeCooldown;
                break;
        }
    }

    public bool CheckCanUseSkill(BaseController player, BaseSkill skill)
    {
        switch (cooldownType)
        {
            case CooldownType.Default:
                return true;

            case CooldownType.Elixir:
                // Passive, innate and empty slots never cost points. FixedOrderLoop and
                // out-of-range modes fall through to allow every use.
                if (skill == null || skill.targetType == AbilityTargetType.Passive || skill.targetType == AbilityTargetType.Innate)
                    return true;

                return player.CooldownPointCurrent >= skill.timeCooldown;
        }

        return true;
    }

    #endregion

    #region Handle Cooldown Bar UI

    public float GetCooldownTimerUI(BaseController player, BaseSkill skill)
    {
        // -1 tells the UI the player or skill is missing.
        if (player == null || skill == null)
            return -1;

        bool isInnate = skill.targetType == AbilityTargetType.Passive || skill.targetType == AbilityTargetType.Innate;
        // Passive, innate, stopped or held skills show their own timer whatever the mode.
        if (isInnate || skill.stopCoolDown || skill.QueueCooldown)
            return skill.cooldownTimer;

        switch (cooldownType)
        {
            case CooldownType.Default:
            default:
                return skill.cooldownTimer;

            case CooldownType.Elixir:
                // Shows the points still missing, kept between 0 and the cost. Example: a cost of
                // 5 with 3 points shows 2, and with 7 points it shows 0.
                return Mathf.Clamp(skill.timeCooldown - player.CooldownPointCurrent, 0, skill.timeCooldown);

            case CooldownType.FixedOrderLoop:
                return skill.cooldownTimer;
        }
    }

    #endregion

    #region Helper

    void CleanDictionarySkills()
    {
        if (SkillsByController == null || SkillsByController.Count == 0)
            return;

        // Dictionary keys can't be real null, so this drops controllers Unity has destroyed, which
        // compare equal to null.
        SkillsByController = SkillsByController.Where(x => x.Key != null).ToDictionary(x => x.Key, x => x.Value);
    }

    public void OnClickStartGame()
    {
        CleanDictionarySkills();
    }

    public void OnChooseCooldownMode(int opt)
    {
        // There is no range check, and values outside the enum send every switch down its default
        // path, which allows all skill use and shows raw timers.
        cooldownType = (CooldownType)opt;
    }

    #endregion
}
