/*
 * Drives a demo player character and the ability-preview loop around it. In manual mode, mouse
 * clicks raycast into the scene to pick a target or a floor point, and keys 1-4 fire skills at an
 * Enemy-tagged object; otherwise Update auto-casts the first ready, in-range skill on its target.
 * Each frame, Update checks GameController state and the character's status flags first, then
 * re-evaluates the target through OnCharacterTargeted, which either stops to attack or walks
 * closer. For ability previews, ResetPositionAndPlay starts Waitting, which repeatedly calls
 * Reset, tunes the chosen skill, swaps models for innate abilities and casts it at the enemy. HP
 * changes go to the HUD only for objects whose name lacks "Clone", and to a follow bar when
 * IsDividedWeStand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Player-side controller; most state it touches (targets, flags, navi, skills) comes from
/// BaseController.
/// </summary>
public class PlayerDemoController : BaseController
{
    /// <summary>
    /// Countdown set to 0.2 s by MoveToHitPoint; while it runs isMoving stays true, so a tap on an
    /// interactable in that window stops navigation first.
    /// </summary>
    float moveToRemoveTimer;
    /// <summary>
    /// When false, Init aims at the first Enemy-tagged object, Update chooses skills itself, and
    /// FindNewTarget runs the base search.
    /// </summary>
    [SerializeField] public bool manualControl = true;
    /// <summary>
    /// Compared squared in MoveToHitPoint: with 1.75 the threshold is 3.0625, so floor clicks
    /// closer than 1.75 units are ignored.
    /// </summary>
    public float minClickDistance = 1.75f;

    bool isMoving;

    /// <summary>
    /// Actor type last handled by OnCharacterTargeted; Update re-runs that method only while this
    /// differs from actorType().
    /// </summary>
    ActorType selectedCharaType = ActorType.Player;

    /// <summary>
    /// Raycast results for the current frame; OnTap fills it at most once per frame and LateUpdate
    /// clears it.
    /// </summary>
    RaycastHit[] hits;

    bool onUsingSkill;
    /// <summary>
    /// Character models keyed by characterId, so innate-ability previews reuse an already loaded
    /// model instead of loading it again.
    /// </summary>
    Dictionary<int, GameObject> charDict = new Dictionary<int, GameObject>();

    public GameObject minionHpBarPrefab;
    /// <summary>
    /// Stays null unless CreateHPBar ran, which only happens when IsDividedWeStand; every use
    /// checks that flag first.
    /// </summary>
    HPBarController minionHpBarController;

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// After base setup, auto mode picks the first Enemy-tagged object and runs its targeted
    /// actions through MoveToTarget.
    /// </summary>
    public override void Init()
    {
        base.Init();
        if (!manualControl)
        {
            targetObj = GameObject.FindGameObjectWithTag("Enemy");
            if (targetObj != null)
            {
                MoveToTarget(targetObj);
            }
        }

        // Kept squared so it can be compared with sqrMagnitude directly; an atkRange of 3 gives 9.
        interactDistanceMin = (Character.totalAttr.atkRange * Character.totalAttr.atkRange);

        if(IsDividedWeStand)
        {
            CreateHPBar();
        }
    }

    /// <summary>
    /// Nothing runs once the match has a result, or before the game starts unless the ability demo
    /// is active; base.Update runs only after those checks pass.
    /// </summary>
    protected override void Update()
    {
        if(ManualSingletonMono<GameController>.Instance.HaveResultMatch())
        {
            return;
        }

        if((!ManualSingletonMono<GameController>.Instance.startedGame)&&(!ManualSingletonMono<GameController>.Instance.isDemoAbility))
        {
            return;
        }

        base.Update();



        // No input or skill choice while this character cannot act or while the target is reviving
        // or knocked back.
        if (Character.IsStunned || Character.IsKnockback || Character.IsAirborne || Character.IsRevive || (targetObj != null && (targetObj.GetComponent<BaseController>().Character.IsRevive || targetObj.GetComponent<BaseController>().Character.IsKnockback)))
            return;

        if (isDeafensingBlast || isMonsoon)
            return;

        // Ends the short movement window opened by a floor click.
        if (isMoving)
        {
            moveToRemoveTimer -= Time.deltaTime;
            if (moveToRemoveTimer <= 0)
                isMoving = false;
        }

        if (manualControl)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Clicks are ignored during the ability demo, where Waitting drives the skills.
                if(!ManualSingletonMono<GameController>.Instance.isDemoAbility)
                {
                    OnTap();
                }
            }

            if (Character.skills.Count > 0)
            {
                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    // Local lookup on each key press, separate from the targetObj field; the skill
                    // goes to whichever Enemy-tagged object the search returns.
                    var targetObj = GameObject.FindGameObjectWithTag("Enemy");
                    UseSkill(Character.skills[0], targetObj);
                }
                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    var targetObj = GameObject.FindGameObjectWithTag("Enemy");
                    UseSkill(Character.skills[1], targetObj);
                }
                if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    var targetObj = GameObject.FindGameObjectWithTag("Enemy");
                    UseSkill(Character.skills[2], targetObj);
                }
                if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    var targetObj = GameObject.FindGameObjectWithTag("Enemy");
                    UseSkill(Character.skills[3], targetObj);
                }
            }
        }
        else if (targetObj != null)
        {
            // A new skill is chosen only when nothing is casting or performing and none is queued
            // in nextSkill; Find takes the first match in skill-list order.
            if (!IsCasting && !IsPerforming && !IsPerformingSkill)
            {
                onUsingSkill = false;
                if (allowUseSkill && nextSkill == null)
                {
                    var skill = Character.skills.Find(r => r.IsReady && IsSkillTargetInRange(r)
                    && !aniCtrl.IsPerformSkillAnim
                    && r.CanPerform(this, targetCtrl));

                    if (skill != null && !IsNormalPunch)
                    {
                        UseSkill(skill, targetObj);
                        onUsingSkill = true;
                    }
                }
            }

            // Checked every frame outside the ability demo, even while another skill is casting;
            // the skill is looked up by id 10.
            if(haveInterventionSkill&&!ManualSingletonMono<GameController>.Instance.isDemoAbility)
            {
                var sk = Character.skills.Find(r => r.IsReady && r.id == 10 && r.CanPerform(this, targetCtrl));

                if (sk != null)
                {
                    UseSkill(sk, targetObj);
                }
            }            
        }

        // Drops a target that can no longer be targeted; otherwise range and attack are
        // re-evaluated each frame.
        if (targetedCharacter != null)
        {
            if (!targetedCharacter.canBeTargeted)
            {
                ClearTarget();
                return;
            }

            if (selectedCharaType != actorType())
            {
                OnCharacterTargeted(targetedCharacter);
            }
        }
        else
        {
            FindNewTarget(false);
        }
    }
    /// <summary>
    /// Clears the raycast cache after every Update has run, so a click on the next frame casts a
    /// fresh ray.
    /// </summary>
    public void LateUpdate()
    {
        hits = null;
    }
    /// <summary>
    /// Range(int, int) excludes its maximum, so x and z land on whole values from -5 to 4 at the
    /// current height.
    /// </summary>
    public void MoveRandom()
    {
        Vector3 target = new Vector3(UnityEngine.Random.Range(-5, 5), transform.position.y, UnityEngine.Random.Range(-5, 5));
        RequestMoveTo(target);
    }
    /// <summary>
    /// The target must carry an Interactable, because its onTargetedActions run right away with
    /// this object as self.
    /// </summary>
    public void MoveToTarget(GameObject _target)
    {
        if (_target != null)
        {
            TargetInteract = _target.GetComponent<Interactable>();

            ActionTargetInfo targetInfo = new ActionTargetInfo();
            targetInfo.self = this.gameObject;
            targetInfo.targeted = _target;

            GameController.ExecuteActions(TargetInteract.onTargetedActions, targetInfo);
        }
    }


    /// <summary>
    /// Hits are walked in array order. A Player-tagged interactable is skipped, and a
    /// non-targetable one ends the scan. A floor hit moves there. Any other interactable becomes
    /// TargetInteract and has its onTargetedActions run. Hits without an Interactable are passed
    /// over. Nothing happens while the current skill has ownerCanInterrupt set.
    /// </summary>
    public void OnTap()
    {
        if (currSkill != null && currSkill.ownerCanInterrupt) return;

        if (hits == null)
        {
            Ray cameraRay = GameController.MainCam.ScreenPointToRay(Input.mousePosition);
            hits = Physics.RaycastAll(cameraRay);
            hits.Sort();
        }
        for (int i = 0; i < hits.Length; ++i)
        {
            Interactable cInteractable = hits[i].transform.gameObject.GetComponent<Interactable>();
            if (cInteractable != null)
            {
                if (cInteractable.gameObject.CompareTag("Player"))
                    continue;

                if (!cInteractable.canBeTargeted)
                    break;
                // Tapping the current target again does not re-run its actions; only a floor hit
                // on it causes movement.
                if (cInteractable == TargetInteract)
                {
                    if (hits[i].transform.CompareTag("Floor"))
                    {
                        MoveToHitPoint(hits[i].point);
                    }
                    break;
                }

                if (hits[i].transform.CompareTag("Floor"))
                {
                    MoveToHitPoint(hits[i].point);
                    break;
                }

                // Override if is moving
                if (isMoving)
                {
                    // isMoving is true only for 0.2 s after a floor click, so this cancels just
                    // that fresh walk.
                    navi.Stop();
                    isMoving = false;
                }

                TargetInteract = cInteractable;

                ActionTargetInfo targetInfo = new ActionTargetInfo();
                targetInfo.self = this.gameObject;
                targetInfo.targeted = cInteractable.gameObject;

                GameController.ExecuteActions(TargetInteract.onTargetedActions, targetInfo);
                return;
            }
        }
    }

    /// <summary>
    /// Short clicks are dropped. A valid one clears skills and target before moving, so the
    /// previous target does not pull the character back through OnCharacterTargeted.
    /// </summary>
    void MoveToHitPoint(Vector3 hitPoint)
    {
        if ((hitPoint - _tr.position).sqrMagnitude >= minClickDistance * minClickDistance)
        {
            isMoving = true;
            moveToRemoveTimer = 0.2f;

            StopAndClearAllSkill();

            ClearTarget();

            RequestMoveTo(hitPoint);
        }
    }

    /// <summary>
    /// Only Enemy targets get range handling. The threshold starts at squared attack range. If the
    /// first ready skill is out of range and its cast range is shorter, the threshold shrinks to
    /// that. Example: atkRange 3 gives 9, and castRange 2 lowers it to 4, so the character must
    /// close to 2 units.
    /// </summary>
    protected override void OnCharacterTargeted(BaseCharacter targetChar)
    {
        selectedCharaType = targetChar.Controller.actorType();

        if (targetChar.Controller.actorType() == ActorType.Enemy)
        {
            // While IsUnsheathBack is set, only selectedCharaType is updated.
            if (Character.IsUnsheathBack) return;

            // Check skill out of range:
            interactDistanceMin = (Character.totalAttr.atkRange * Character.totalAttr.atkRange);

            var skill = Character.skills.Find(r => r.IsReady
            && !aniCtrl.IsPerformSkillAnim
            && r.CanPerform(this, targetCtrl));

            if (skill != null && !IsSkillTargetInRange(skill))
            {
                var rangeCheck = skill.castRange * skill.castRange;
                if (rangeCheck < interactDistanceMin)
                {
                    interactDistanceMin = (skill.castRange * skill.castRange);
                }
            }

            Vector3 a = TargetInteract.transform.position;
            Vector3 b = _tr.position;
            // Both heights are forced equal, so only horizontal distance counts.
            a.y = b.y = 0.5f;

            if ((a - b).sqrMagnitude <= interactDistanceMin)
            {
                inRange = true;

                navi.Stop();

                // The character stays stopped beside the target even though it is not attacking.
                if (!allowNormalAttack)
                {
                    return; // Keep idle state if can't perform normal attack.
                }

                isAttacking = true;
                InteractWith(TargetInteract);
            }
            else
            {
                // Out of range: resumes at the current move speed and walks to the target, unless
                // reviving. The target is also taken out of listInteracting so it can be added
                // again on the next hit in range.
                inRange = false;
                navi.Resume(Character.MoveSpeed);

                isAttacking = false;
                if (!Character.IsRevive)
                {
                    RequestMoveTo(TargetInteract.transform.position);
                }
                listInteracting.Remove(TargetInteract);
            }
        }
    }

    /// <summary>
    /// Flags whether the normal-attack target is Enemy-tagged, runs the target's onInteractActions,
    /// then records it in listInteracting.
    /// </summary>
    void InteractWith(Interactable obj)
    {
        if (obj.gameObject.tag =="Enemy")
        {
            targetObjOnNormalAttack = true;
        }
        else
        {
            targetObjOnNormalAttack = false;
        }
        ActionTargetInfo targetInfo = new ActionTargetInfo();
        targetInfo.self = this.gameObject;
        targetInfo.targeted = obj.gameObject;

        GameController.ExecuteActions(obj.onInteractActions, targetInfo);

        listInteracting.Add(obj);
    }
    /// <summary>
    /// After the base hit handling, the main object's HP is sent to both HUDs. The ratio is
    /// computed in floats, so 30 of 120 gives 0.25 instead of integer 0.
    /// </summary>
    public override void GetHit(HitInfo hitInfo)
    {
        base.GetHit(hitInfo);

        if (ManualSingletonMono<MainGameUI>.IsInstanceValid()&&!this.gameObject.name.Contains("Clone"))
        {
            ManualSingletonMono<MainGameUI>.Instance.hudPlayer.SetHP(Character.currentHP, Character.totalAttr.maxHP);
            ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP/ Character.totalAttr.maxHP,true);
        }

        float hpRatio = (float)Character.currentHP / (float)Character.totalAttr.maxHP;
        if(IsDividedWeStand)
        {
            minionHpBarController.UpdateCurrentHpBar(hpRatio);
        }
    }
    /// <summary>
    /// Same HUD refresh as GetHit after healing, without updating the follow bar.
    /// </summary>
    public override void OnLifeSteal(int lifeAbsorb)
    {
        base.OnLifeSteal(lifeAbsorb);

        if (ManualSingletonMono<MainGameUI>.IsInstanceValid() && !this.gameObject.name.Contains("Clone"))
        {
            ManualSingletonMono<MainGameUI>.Instance.hudPlayer.SetHP(Character.currentHP, Character.totalAttr.maxHP);
            ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP / Character.totalAttr.maxHP,true);
        }
    }
    /// <summary>
    /// The main object forces HP to 0 before refreshing the HUD; a clone instead empties its follow
    /// bar when IsDividedWeStand.
    /// </summary>
    public override void OnDie()
    {
        base.OnDie();
        if(ManualSingletonMono<MainGameUI>.IsInstanceValid())
        {
            if (!this.gameObject.name.Contains("Clone"))
            {
                Character.currentHP = 0;
                ManualSingletonMono<MainGameUI>.Instance.hudPlayer.SetHP(Character.currentHP, Character.totalAttr.maxHP);
                ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP / Character.totalAttr.maxHP,true);
            }
            else if(IsDividedWeStand)
            {
                minionHpBarController.UpdateCurrentHpBar(0);
            }
        }
    }

    /// <summary>
    /// Under manual control, targets come only from clicks.
    /// </summary>
    public override void FindNewTarget(bool callFromSkill)
    {
        if (!manualControl)
            base.FindNewTarget(callFromSkill);
    }

    /// <summary>
    /// Stops every coroutine on this object, including an earlier Waitting loop, then replays
    /// AbilityUI's current ability after 0.1 s.
    /// </summary>
    public void ResetPositionAndPlay()
    {
        StopAllCoroutines();
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(Waitting(AbilityUI.Instance.currAbilityID));
    }

    /// <summary>
    /// Same restart, but immediate and with an explicit ability id.
    /// </summary>
    public void ResetPositionAndPlay(int id)
    {
        StopAllCoroutines();
        StartCoroutine(Waitting(id));
    }
    /// <summary>
    /// Runs until StopAllCoroutines. Each cycle resets the scene, waits 0.1 s, and points the enemy
    /// at the demo player. It then tunes and casts the skill and waits cooldown + cast + duration +
    /// 1 s. Example: 3.5 + 2 + 3 + 1 gives a 9.5 s replay period.
    /// </summary>
    IEnumerator Waitting(int id)
    {
        while (true)
        {
            Reset();
            yield return new WaitForSeconds(0.1f);

            var _targetController = ManualSingletonMono<GameController>.Instance.enemy;
            _targetController.TargetObj = ManualSingletonMono<GameController>.Instance.playerDemo.gameObject;
            _targetController.TargetInteract = ManualSingletonMono<GameController>.Instance.playerDemo.gameObject.GetComponent<Interactable>();

            // Assumes the character owns a skill with this id.
            var sk = Character.skills.Find(r => r.id == id);
            sk.timeCooldown = 3.5f;
            // Cast times of 4 s or more become 2 s and durations of 3 s or more become 3 s, so the
            // replay loop stays short.
            if (sk.timeCast >= 4)
            {
                sk.timeCast = 2;
            }
            if (sk.skillDuration >= 3)
            {
                sk.skillDuration = 3;
            }
            sk.castRange = 11;
            sk.stopCoolDown = false;

            // For this id the enemy also casts its skill 3020100 at the player, with cooldown 6
            // and no cast time.
            if(sk.id == 3030600)
            {
                sk.skillDuration = 4;
                var sk2 = _targetController.Character.skills.Find(r => r.id ==3020100);
                sk2.timeCooldown = 6;
                sk2.timeCast = 0;

                _targetController.UseSkill(sk2, this.gameObject);
            }

            if (sk.id == 3040500)
            {
                sk.timeCooldown = 6;
                // A follow-up skill is cast 0.3 s later by DingDingDing.
                StartCoroutine(DingDingDing(ManualSingletonMono<GameController>.Instance.enemy.gameObject));
            }

            if(sk.id == 3020600)
            {
                sk.timeCooldown = 8;
            }
            if(sk.id ==3020500)
            {
                haveInterventionSkill = true;
            }
            if(sk.id == 3030200)
            {
                Character.totalAttr.critChance = 100;
            }

            // Reset disables attacking and movement each cycle; these ids turn both back on and
            // restore the original move speed for the player.
            if (sk.id == 3010500|| sk.id== 3040400 ||sk.id ==3030100
                || sk.id == 3030200|| sk.id == 3010600 || sk.id == 3040100
                || sk.id == 3050800 || sk.id == 3030800|| sk.id ==3060100
                || sk.id ==3020400 || sk.id ==3040300)
            {
                allowNormalAttack = true;
                canMove = true;
                Character.MoveSpeed = Character.originalMoveSpeed;
            }
            // These ids also let the enemy attack and move during the preview.
            if (sk.id == 3010300|| sk.id == 3010600||sk.id == 3050500||sk.id == 3020500||sk.id ==3020600
                || sk.id == 3011000)
            {
                _targetController.allowNormalAttack = true;
                _targetController.canMove = true;
            }

            // For an innate ability, the current model is stored under its characterId first so it
            // can be restored later. The owning character's model is then loaded once, parented
            // here, cached and swapped in.
            if (sk.targetType == AbilityTargetType.Innate)
            {
                if(!charDict.ContainsKey(Character.characterId))
                {
                    charDict.Add(Character.characterId, Character.Model.gameObject);
                }
                int charId = SGConfigManager.configCharacter.GetCharacterByInnateAbility(sk.id).id;
                if (Character.characterId != charId)
                {
                    if (!charDict.ContainsKey(charId))
                    {
                        var model = SGResourceManager.LoadCharacterPrefabByID(charId);
                        charDict.Add(charId, model);
                        model.transform.SetParent(this.transform);
                        Character.ChangeCharacterModel(model.GetComponent<CharacterTransform>());
                    }
                    else
                    {
                        var model = charDict[charId];
                        Character.ChangeCharacterModel(model.GetComponent<CharacterTransform>());
                    }
                }
            }
            else if (Character.characterId != SGPlayersManager.PlayerMe.CharacterEquipped[0].id)
            {
                var model = charDict[SGPlayersManager.PlayerMe.CharacterEquipped[0].id];
                Character.ChangeCharacterModel(model.GetComponent<CharacterTransform>());
            }

            UseSkill(sk, ManualSingletonMono<GameController>.Instance.enemy.gameObject);
            onUsingSkill = true;
            yield return new WaitForSeconds(sk.timeCooldown + sk.timeCast + sk.skillDuration+1);
        }
    }

    /// <summary>
    /// Casts skill 3020200 at the target 0.3 s after it is scheduled, with its cooldown set to 1 s.
    /// </summary>
    IEnumerator DingDingDing(GameObject _target)
    {
        yield return new WaitForSeconds(0.3f);
        var sk = Character.skills.Find(r => r.id == 3020200);
        sk.timeCooldown = 1;
        UseSkill(sk, _target);
        onUsingSkill = true;
    }

    /// <summary>
    /// Returns both actors to GameController's saved positions and hides Skeleton-tagged objects.
    /// It destroys clones, living shadows and enrage effects, clears the states and status flags of
    /// both controllers, and disables attacking and movement for both. It then removes every enemy
    /// status, stops skill previews, reshows attached weapons, reinitialises stats and resets
    /// animators and model transforms.
    /// </summary>
    public void Reset()
    {

        var _target = ManualSingletonMono<GameController>.Instance.enemy.gameObject;
        this.gameObject.transform.position = ManualSingletonMono<GameController>.Instance.oldPosPlayer;
        _target.transform.position = ManualSingletonMono<GameController>.Instance.oldPosEnemy;
        _target.transform.rotation = ManualSingletonMono<GameController>.Instance.oldRotationEnemy;

        var skeleton = GameObject.FindGameObjectsWithTag("Skeleton");

        foreach (var obj in skeleton)
        {
            obj.SetActive(false);
        }

        foreach (var cloneObj in listCloneObjs)
        {
            Destroy(cloneObj);

        }
        foreach (var lsObj in listLivingShadowObjs)
        {
            Destroy(lsObj);

        }
        Destroy(enrageFxTemp);
        if(lifeStealFx != null)
        {
            lifeStealFx.SetActive(false);
        }
        var ctrl = _target.GetComponent<BaseController>();

        ctrl.allowNormalAttack = false;
        ctrl.canMove = false;
        ctrl.IsAttacking = false;
        ctrl.Character.IsPushBack = false;
        ctrl.IsDeafensingBlast = false;
        ctrl.IsDashedByTransformer = false;

        allowNormalAttack = false;
        canMove = false;
        IsAttacking = false;

        // RemoveState takes items out of the same list, so this loop walks backward through it.
        for (int i = ctrl.Character.listStatus.Count - 1; i >= 0; --i)
        {
            ctrl.RemoveState(ctrl.Character.listStatus[i]);
        }

        for (int i = 0; i < Character.skills.Count; i++)
        {
            Character.skills[i].StopPreview();
        }
        if(Character.currWeapon!=null)
        {
            for (int i = 0; i < Character.listWeaponAttached.Count; i++)
            {
                Character.listWeaponAttached[i].SetActive(true);
            }
        }

        ManualSingletonMono<ControllCharacterAbilityShow>.Instance.OnEnable();

        ReadySkill = false;

        IsTransformer = false;
        IsTrueForm = false;
        Character.IsUnsheathBack = false;
        haveInterventionSkill = false;
        Character.IsInjured = false;
        Character.IsPushBack = false;
        plusDamageStack = true;

        IsTransformer = false;
        IsTrueForm = false;
        currentCountDingDingDing = 1;
        IsDingDingDing = false;

        IsRevive = false;
        IsEnrage = false;
        IsFervor = false;
        IsKaioken = false;
        IsEntanglingClaws = false;
        IsFeast = false;
        IsCoupDeGrace = false;
        IsNormalPunch = false;
        IsImmuneEffect = false;
        triggerRevive = false;
        Character.InitCharacterStats();
        // Each replay starts the player at 40 HP and the enemy at 99999, written after
        // InitCharacterStats.
        Character.currentHP = 40;
        ctrl.Character.currentHP = 99999;

        currentCount = 0;
        AniCtrl.Reset();
        ctrl.AniCtrl.Reset();

        // Zeroing the model's local transform undoes any offset, turn or scale left by the
        // previous cast relative to its root.
        Character.Model.transform.localPosition = Vector3.zero;
        Character.Model.transform.localRotation = Quaternion.identity;
        Character.Model.transform.localScale = Vector3.one;

        ctrl.Character.Model.transform.localPosition = Vector3.zero;
        ctrl.Character.Model.transform.localRotation = Quaternion.identity;
        ctrl.Character.Model.transform.localScale = Vector3.one;


    }

    /// <summary>
    /// The bar is parented under the HUD manager and made first sibling, so it draws behind the
    /// other HUD elements. It follows this transform, builds its lines from maxHP and is coloured
    /// by this object's tag.
    /// </summary>
    private void CreateHPBar()
    {
        GameObject go = Instantiate(minionHpBarPrefab, ManualSingletonMono<SGHUDTextManager>.Instance.transform);
        go.transform.SetAsFirstSibling();
        go.GetComponent<UIAnchor>().objectToFollow = this.transform;
        go.SetActive(true);

        minionHpBarController = go.GetComponent<HPBarController>();
        minionHpBarController.CreateHpLine(this.Character.totalAttr.maxHP);

        if (this.tag == "Player")
        {
            if (minionHpBarController != null)
            {
                minionHpBarController.ChangeColorToPlayerHp();
            }
        }
        else if (this.tag == "Enemy")
        {
            if (minionHpBarController != null)
            {
                minionHpBarController.ChangeColorToEnemyHp();
            }
        }
    }

    /// <summary>
    /// Hides the follow bar only if CreateHPBar made one.
    /// </summary>
    private void DisableHPBar()
    {
        if(minionHpBarController!=null)
        {
            minionHpBarController.gameObject.SetActive(false);
        }
    }
}
