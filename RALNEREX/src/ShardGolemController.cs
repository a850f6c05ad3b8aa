/*
 * Runs a timed combat unit that chases the nearest valid target, strikes it in melee when in
 * range, hurls one projectile after a cooldown and disappears when its lifetime runs out. Awake
 * caches components and subscribes handlers to the Character's state events. Start holds Update
 * off for half a second, and Init clears physics, statuses and flags for reuse. Each Update
 * advances status timers, handles a reviving target, counts curTime toward the hurl cooldown and
 * lifeTime, then turns and attacks, moves through SimpleNavigation or searches for a target. The
 * event handlers clear the animation latches so the animator triggers fire again after crowd
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShardGolemController : BaseController
{
    public GameObject projectile;

    public BaseStatusEffect statusEffect;

    public float cooldownHurlBoulder;

    [HideInInspector]
    public int level = 1;

    [SerializeField]
    private ActorType type = ActorType.Enemy;

    // Components

    private Animator animator;

    // Internal vars

    private bool triggerShoot = true;

    [HideInInspector]
    public float lifeTime;

    /// <summary>
    /// Latch that sets the Run trigger once per approach instead of every frame. It is cleared on
    /// reaching range and by stun or airborne.
    /// </summary>
    private bool triggerMoveToTarget;

    /// <summary>
    /// Latch for the Attack trigger. It also gates Hit, so melee damage applies only while in the
    /// attack state.
    /// </summary>
    private bool onAttackTarget;

    /// <summary>
    /// Records that Idle was already played for a reviving target. When revival ends,
    /// onAttackTarget is cleared so Attack is triggered anew.
    /// </summary>
    private bool isChaseTargetRevive;

    private float curTime;

    [HideInInspector]
    public float attackRange;

    public ActorType _actorType { get => type; set { type = value; } }

    // Gameobject UI for Minion
    public GameObject minionHpBarPrefab;
    private HPBarController minionHpBarController;

    /// <summary>
    /// Missing components are only logged, not added. The Character event handlers are subscribed
    /// here.
    /// </summary>
    protected override void Awake()
    {
        animator = GetComponent<Animator>();

        if (animator == null)
        {
            Debug.LogError("Missing Animator Component");
        }

        navi = GetComponent<SimpleNavigation>();

        if (navi == null)
        {
            Debug.LogError("Missing SimpleNavigation Component");
        }

        Character.OnStunned += OnStunned;
        Character.OnSlowed += OnSlowed;
        Character.OnAirBorne += OnAirborne;
        Character.OnDied += OnDied;
        Character.OnRoot += OnRoot;
        Character.OnKnockback += OnKnockBack;
        Character.OnWin += OnWin;
        Character.OnPushBack += OnPushBack;
        Character.OnDisappear += OnDisappear;
    }

    /// <summary>
    /// Update does nothing until this half-second delay sets inited.
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        inited = true;
    }

    /// <summary>
    /// Readies the unit for reuse: a trigger collider, a gravity-free rigidbody with zeroed motion,
    /// every status removed and all combat and state flags cleared.
    /// </summary>
    public override void Init()
    {
        this.GetComponent<BoxCollider>().isTrigger = true;

        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Walks the status list from the end, which keeps the unvisited indices valid if
        // RemoveState takes entries out of the list.
        for (int i = Character.listStatus.Count - 1; i >= 0; --i)
        {
            RemoveState(Character.listStatus[i]);
        }

        triggerMoveToTarget = false;
        onAttackTarget = false;
        isChaseTargetRevive = false;
        curTime = 0;
        Character.IsWin = false;
        Character.IsDisappear = false;
        Character.IsKnockback = false;
        Character.IsAirborne = false;
        Character.IsRoot = false;
        Character.IsSlowed = false;
        Character.IsStunned = false;

        IsDeafensingBlast = false;
        IsDashedByTransformer = false;
    }

    protected override void Update()
    {
        // Runs before the match-result and death checks, so falling is still handled on frames
        // where the rest is skipped.
        CheckFalling();
        if (ManualSingletonMono<GameController>.Instance.HaveResultMatch())
        {
            return;
        }

        if (!inited || Character.IsDied)
            return;

        // Map effect
        if (SceneName.IsBattleGroundOnFire || SceneName.IsTestGroundOnFire)
        {
            if (ManualSingletonMono<GameController>.Instance.isMapImpact)
            {
                CheckBurnGroundOnFire();
            }
        }

        UpdateKnockback();
        UpdateDeafensingBlast();
        UpdateDashedByTransformer();
        UpdateStatusEffects();

        // Chi chase target khi target da hoi sinh.
        if (targetObj != null && targetObj.GetComponent<BaseController>().Character.IsRevive && !isChaseTargetRevive)
        {
            isChaseTargetRevive = true;
            animator.SetTrigger("Idle");
            return;
        }

        if (isChaseTargetRevive && !targetObj.GetComponent<BaseController>().Character.IsRevive)
        {
            isChaseTargetRevive = false;
            onAttackTarget = false;
        }

        // Counts only on frames that reach this point, so frames cut short by the early returns
        // above don't advance the cooldown or the lifetime.
        curTime += Time.deltaTime;
        // triggerShoot is only ever cleared in this class, so each instance hurls at most one
        // projectile, once its counted time reaches cooldownHurlBoulder.
        if (curTime >= cooldownHurlBoulder && triggerShoot)
        {

            triggerShoot = false;
            animator.SetTrigger("Skill1");
            StartCoroutine(DelayShoot());
        }

        // Expiry only raises IsDisappear. OnDisappear is the handler subscribed for that state.
        if (curTime >= lifeTime)
        {
            Character.IsDisappear = true;
            return;
        }

        // Crowd control blocks movement and melee, but the timers, status updates and the hurl
        // above still run.
        if (Character.IsAirborne || Character.IsStunned || Character.IsKnockback)
            return;

        if (targetObj != null && !targetCtrl.Character.IsDied && !targetCtrl.Character.IsDisappear)
        {
            // Squared distances avoid a square root: an attackRange of 3 means within 9 squared
            // units.
            if ((targetObj.transform.position - transform.position).sqrMagnitude <= attackRange * attackRange)
            {
                navi.Stop();
                if (!onAttackTarget)
                {
                    animator.SetTrigger("Attack");
                    onAttackTarget = true;
                }
                // Turn to target
                var direction = targetObj.transform.position - transform.position;
                // Turns at most 5 radians per second, about 0.083 radians (4.8 degrees) per frame
                // at 60 fps. The final 0 keeps the vector's length unchanged.
                float singleStep = 5 * Time.deltaTime;
                Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, singleStep, 0f);
                transform.rotation = Quaternion.LookRotation(newDirection);

                triggerMoveToTarget = false;
            }
            else
            {
                // Resume restores the speed that navi.Stop set to zero, and MoveTo supplies a new
                // path because Stop cleared the old one.
                navi.Resume(Character.MoveSpeed);
                navi.MoveTo(targetObj.transform.position, Character.MoveSpeed, Character.turnSpeed);
                onAttackTarget = false;
                if (!triggerMoveToTarget)
                {
                    animator.SetTrigger("Run");
                    triggerMoveToTarget = true;
                }
            }
        }
        else
        {
            // With no live target, the search runs again every frame until one is found.
            FindNewTarget(false);
        }
    }

    /// <summary>
    /// Spawns the projectile half a second after the Skill1 trigger and skips it if the unit died
    /// or lost its target in the meantime.
    /// </summary>
    IEnumerator DelayShoot()
    {
        yield return new WaitForSeconds(0.5f);

        if (this.gameObject != null && !Character.IsDied && targetObj != null)
        {
            GameObject pj = Instantiate(projectile);
            // Set projectile position
            pj.transform.position = transform.position + transform.forward * 0.5f + new Vector3(0, 1.5f, 0);
            ActionTargetInfo actionTargetInfo = new ActionTargetInfo();
            actionTargetInfo.self = this.gameObject;
            actionTargetInfo.targeted = targetObj;
            // Init projectile

            pj.GetComponent<BaseProjectile>().Init(actionTargetInfo);
            // Twice the attack damage, rounded by Math.Round's default round-half-to-even rule:
            // 12.25 doubles to 24.5, which rounds to 24.
            pj.GetComponent<BaseProjectile>().TotalDamage = (int)Math.Round(2 * Character.totalAttr.atkDamage);

            pj.GetComponent<BaseProjectile>().statusEffectOnHit = statusEffect;
            
            // Turn to target
            var enemyTransform = targetObj.transform;
            var direction = enemyTransform.position - transform.position;
            // The projectile gets the unit's forward turned by at most one frame's step toward the
            // target. It matches the target direction only if the unit already nearly faces it.
            float singleStep = 5 * Time.deltaTime;
            Vector3 newDirection = Vector3.RotateTowards(transform.forward, direction, singleStep, 0f);
            pj.transform.rotation = Quaternion.LookRotation(newDirection);
            // Shoot
            pj.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Applies one melee hit by running the first GetNormalHitAction from the target's onGetHit
    /// list, with damage from GameController.GetDamageCharacters. It does nothing outside the
    /// attack state, and if the target has no such action the computed damage is not applied.
    /// </summary>
    private void Hit()
    {
        if (!onAttackTarget || targetObj == null)
            return;

        ActionTargetInfo action = new ActionTargetInfo();
        action.self = targetObj;
        action.selfTargetedBy = this.gameObject;

        BaseAction getHitAction = targetObj.GetComponent<Interactable>().onGetHit.Find((BaseAction r) => { return r is GetNormalHitAction; });
        var damage = GameController.GetDamageCharacters(Character, targetObj.GetComponent<BaseController>().Character);
        if (getHitAction != null)
        {
            GameController.ExecuteActions(getHitAction, action, null, 0, damage);
        }
    }

    public override ActorType actorType()
    {
        return _actorType;
    }

    public override void OnDie()
    {
        Character.IsDied = true;
    }

    /// <summary>
    /// The death animation and the one-second destroy happen only when death comes before lifeTime
    /// runs out. Expiry goes through OnDisappear instead.
    /// </summary>
    private void OnDied(bool isDied)
    {
        if (isDied && curTime < lifeTime)
        {
            animator.SetTrigger("Death");
            Destroy(this.gameObject, 1f);
        }
    }

    /// <summary>
    /// A stun interrupts both actions and clears their latches, so Attack or Run is triggered again
    /// afterwards.
    /// </summary>
    private void OnStunned(bool isStunned)
    {
        if (isStunned)
        {
            animator.SetTrigger("Idle");
            onAttackTarget = false;
            triggerMoveToTarget = false;
        }
    }

    private void OnSlowed(bool isSlowed)
    {

    }

    private void OnRoot(bool isRoot)
    {

    }

    private void OnKnockBack(bool isKnockBack)
    {

    }

    private void OnWin(bool isWin)
    {
        if (isWin)
        {
            animator.SetTrigger("Idle");
        }
    }

    /// <summary>
    /// Marks the unit dead, resets its timer and destroys it after 0.3 s, while a pooled smoke
    /// effect shows at its position for one second.
    /// </summary>
    private void OnDisappear(bool isDisappear)
    {
        if (isDisappear)
        {
            Character.IsDied = true;
            curTime = 0;
            Destroy(this.gameObject, 0.3f);

            var explosionObj = ADPoolManager.instance.GetPooledObject("Smoke summon");
            explosionObj.transform.position = transform.position + new Vector3(0, 0.5f, 0);
            explosionObj.SetActive(true);
            ADPoolManager.instance.InactiveAfterFunc(explosionObj, 1f);
        }
    }

    private void OnPushBack(bool isPushBack)
    {

    }

    private void OnAirborne(bool isAirborned)
    {
        if (isAirborned)
        {
            animator.SetTrigger("Idle");
            // VelocityChange ignores mass, so the upward speed is exactly 100 times the value
            // returned by GetValueOfStatusEffect(5).
            GetComponent<Rigidbody>().AddForce(new Vector3(0, GetValueOfStatusEffect(5) * 100, 0), ForceMode.VelocityChange);
            onAttackTarget = false;
            triggerMoveToTarget = false;
        }
    }

    /// <summary>
    /// Sweeps a sphere of the given radius down from 1000 units above pos for 2000 units, so any
    /// height within 1000 of pos counts. It keeps Player and Enemy colliders and Skeletons of
    /// another owner, drops anything tagged as this unit's owner, and lists each object once even
    /// if it has several colliders. It returns null when the cast hits nothing, but an empty list
    /// when every hit is filtered out.
    /// </summary>
    public override List<GameObject> FindTargetsAround(Vector3 pos, float radius)
    {
        pos.y = pos.y + 1000;
        var raycast = Physics.SphereCastAll(pos, radius, Vector3.down, 2000);
        if (raycast.Length > 0)
        {
            List<GameObject> targetList = new List<GameObject>();

            for (int i = 0; i < raycast.Length; ++i)
            {
                if (raycast[i].collider.tag == "Player" || raycast[i].collider.tag == "Enemy" || (raycast[i].collider.tag == "Skeleton" && raycast[i].collider.GetComponent<BaseController>().tagOwner != this.tagOwner))
                {
                    if (raycast[i].collider.gameObject.tag != this.tagOwner)
                    {
                        if (!targetList.Contains(raycast[i].collider.gameObject))
                        {
                            targetList.Add(raycast[i].collider.gameObject);
                        }
                    }
                }
            }

            return targetList;
        }
        return null;
    }
    
    /// <summary>
    /// Picks the nearest candidate within 40 units, except that a Big minion of level 6 or more
    /// with a different tag takes priority. With several such minions, the last one in the list
    /// wins. Example: a Player at 5 units and such a minion at 20 units gives the minion.
    /// </summary>
    public override void FindNewTarget(bool callFromSkill)
    {
        List<GameObject> allTarget = FindTargetsAround(transform.position, 40);
        if (allTarget == null || allTarget.Count == 0)
            return;
        int idx = -1;
        // Seeded with the first candidate's distance, so temp stays 0 when that candidate is the
        // nearest.
        float a = Vector3.Distance(this.gameObject.transform.position, allTarget[0].transform.position);
        int temp = 0;
        for (int i = 0; i < allTarget.Count; i++)
        {
            float distance = Vector3.Distance(gameObject.transform.position, allTarget[i].transform.position);
            if (distance < a)
            {
                a = distance;
                temp = i;
            }
            if (allTarget[i].tag == "Skeleton")
            {
                MinionController minion = allTarget[i].GetComponent<MinionController>();
                if (minion != null && minion.tag != this.tag && minion.minionType == MinionController.MinionType.Big && minion.level >= 6)
                {
                    idx = i;
                }
            }
        }

        if (idx != -1)
        {
            TargetObj = allTarget[idx];
        }
        else
        {
            TargetObj = allTarget[temp];
        }
    }

    public void FindTargetFirstTime()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.2f);
        FindNewTarget(true);
    }

    /// <summary>
    /// Once dead, hits are ignored and the base class handling is skipped.
    /// </summary>
    public override void GetHit(HitInfo hitInfo)
    {
        if (Character.IsDied)
        {
            return;
        }

        base.GetHit(hitInfo);
    }

    /// <summary>
    /// Spawns a bar under the HUD text manager that follows this transform and is sized from max
    /// HP. Placing it first among its siblings draws it behind the other HUD elements. The colour
    /// follows this object's tag, and other tags leave it unchanged.
    /// </summary>
    private void CreateHPBar()
    {
        GameObject hpBar = Instantiate(minionHpBarPrefab, ManualSingletonMono<SGHUDTextManager>.Instance.transform);
        hpBar.transform.SetAsFirstSibling();
        hpBar.GetComponent<UIAnchor>().objectToFollow = transform;
        hpBar.SetActive(true);

        minionHpBarController = hpBar.GetComponent<HPBarController>();
        minionHpBarController.CreateHpLine(Character.totalAttr.maxHP);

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

    private void DisableHPBar()
    {
        if (minionHpBarController != null)
        {
            minionHpBarController.gameObject.SetActive(false);
        }
    }
}
