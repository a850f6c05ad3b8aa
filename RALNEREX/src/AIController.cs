using DG.Tweening;
using Pathfinding;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AIController : BaseController
{
    private bool onUsingSkill;
    [SerializeField] private bool initChaseTarget = true;

    [Space(10)]
    [SerializeField] private ActorType type = ActorType.Enemy;

    public GameObject minionHpBarPrefab;

    private HPBarController minionHpBarController;

    public ActorType _actorType
    {
        get => type;
        set
        {
            type = value;
            if (type == ActorType.Enemy)
            {
            }
        }
    }

    public override void Init()
    {
        base.Init();

        TargetObj = GameObject.FindGameObjectWithTag("Player");
        if (initChaseTarget && targetObj != null)
            MoveToTarget(targetObj);

        interactDistanceMin = Character.totalAttr.atkRange * Character.totalAttr.atkRange;
    }

    public override ActorType actorType()
    {
        return _actorType;
    }

    protected override void Update()
    {
        CheckFalling();

#if ABILITY_DRAFT
        if (ManualSingletonMono<GameController>.Instance.HaveResultMatch())
            return;

        if (!ManualSingletonMono<GameController>.Instance.startedGame && !ManualSingletonMono<GameController>.Instance.isDemoAbility)
            return;
#endif
        base.Update();
        if (Character.IsStunned || Character.IsKnockback || Character.IsAirborne || Character.IsRevive || (targetObj != null && targetObj.GetComponent<BaseController>().Character.IsRevive))
            return;

        if (IsCasting || IsPerforming)
        {
            if (!currSkill.canMoveInCasting)
                navi.Stop();

            return;
        }

        if (isDeafensingBlast || isMonsoon || Character.IsInjured)
            return;

        if (targetObj != null && !IsCasting && !IsPerforming && allowUseSkill)
        {
            onUsingSkill = false;

            if (nextSkill == null)
            {
                var skill = Character.skills.Find(r => r.IsReady && IsSkillTargetInRange(r) && !aniCtrl.IsPerformSkillAnim && r.CanPerform(this, targetCtrl));
                if (skill != null && !IsNormalPunch && targetCtrl.Character.canBeTargeted)
                {
                    UseSkill(skill, targetObj, false);
                    onUsingSkill = true;
                }
            }
        }

        if (targetedCharacter != null && !targetedCharacter.IsDied && !targetedCharacter.IsDisappear)
        {
            OnCharacterTargeted(targetedCharacter);
        }
        else
        {
            if (initChaseTarget)
                FindNewTarget();
        }
    }

    public void MoveRandom()
    {
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-5, 5), transform.position.y, UnityEngine.Random.Range(-5, 5));
        StopAndClearAllSkill();
        ClearTarget();
        RequestMoveTo(pos);
    }

    public void MoveToTarget(GameObject _target)
    {
        if (_target != null)
        {
            TargetInteract = _target.GetComponent<Interactable>();

            ActionTargetInfo targetAction = new ActionTargetInfo();
            targetAction.self = gameObject;
            targetAction.targeted = _target;
            GameController.ExecuteActions(TargetInteract.onTargetedActions, targetAction);
        }
    }

    private IEnumerator MoveRandom_Coroutine()
    {
        while (true)
        {
            MoveRandom();
            yield return new WaitForSeconds(2f);
        }
    }

    protected override void OnCharacterTargeted(BaseCharacter targetChar)
    {
        if (onUsingSkill || IsPerforming || Character.IsUnsheathBack)
            return;

        var skill = Character.skills.Find(r => r.IsReady && !aniCtrl.IsPerformSkillAnim && r.CanPerform(this, targetCtrl));
        if (skill != null && !IsSkillTargetInRange(skill))
        {
            float atkDist = skill.castRange * skill.castRange;
            if (atkDist < interactDistanceMin)
                interactDistanceMin = skill.castRange * skill.castRange;
        }

        Vector3 _target = TargetInteract.transform.position;
        Vector3 _ai = _tr.position;

        _target.y = 0.5f;
        _ai.y = 0.5f;

        if ((_target - _ai).sqrMagnitude <= interactDistanceMin)
        {
            inRange = true;
            navi.Stop();

            if (!allowNormalAttack)
            {
                return;
            }

            IsAttacking = true;
            InteractWith(TargetInteract);
        }
        else
        {
            inRange = false;
            if (AniCtrl.IsEndAttackAnim() && Character.IsEndPushBack)
            {
                IsAttacking = false;
                navi.Resume(Character.MoveSpeed);

                if (!Character.IsRevive && !Character.IsDied && !Character.IsInjured)
                    RequestMoveTo(TargetInteract.transform.position);
                listInteracting.Remove(TargetInteract);
            }
        }
    }

    private void InteractWith(Interactable obj)
    {
        if (obj.gameObject.tag == "Player")
        {
            targetObjOnNormalAttack = true;
        }
        else
        {
            targetObjOnNormalAttack = false;
        }

        ActionTargetInfo targetAction = new ActionTargetInfo();
        targetAction.self = gameObject;
        targetAction.targeted = obj.gameObject;

        GameController.ExecuteActions(obj.onInteractActions, targetAction);
        listInteracting.Add(obj);
    }

    public override void GetHit(HitInfo hitInfo)
    {
        if (!Character.canBeTargeted || name.Contains("Clone"))
            return;

        base.GetHit(hitInfo);
#if ABILITY_DRAFT
        if (ManualSingletonMono<MainGameUI>.IsInstanceValid())
        {
            ManualSingletonMono<MainGameUI>.Instance.hudEnemy.SetHP(Character.currentHP, Character.totalAttr.maxHP);
            ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP / Character.totalAttr.maxHP);
        }
#endif
    }

    public override void OnLifeSteal(int lifeAbsorb)
    {
        base.OnLifeSteal(lifeAbsorb);

        if (ManualSingletonMono<MainGameUI>.IsInstanceValid() && !name.Contains("Clone"))
        {
            ManualSingletonMono<MainGameUI>.Instance.hudEnemy.SetHP(Character.currentHP, Character.totalAttr.maxHP);
            ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP / Character.totalAttr.maxHP);
        }
    }

    public override void OnDie()
    {
        base.OnDie();
#if ABILITY_DRAFT
        if (ManualSingletonMono<MainGameUI>.IsInstanceValid() && !name.Contains("Clone"))
        {
            Character.currentHP = 0;
            ManualSingletonMono<MainGameUI>.Instance.hudEnemy.SetHP(Character.currentHP, Character.totalAttr.maxHP);
            ManualSingletonMono<SGHUDTextManager>.Instance.SetCrrentHP((float)Character.currentHP / Character.totalAttr.maxHP);
        }
#endif
    }

    private void CreateHPBar()
    {
        GameObject temp = Instantiate(minionHpBarPrefab, ManualSingletonMono<SGHUDTextManager>.Instance.transform);
        temp.transform.SetAsFirstSibling();
        temp.GetComponent<UIAnchor>().objectToFollow = transform;
        temp.SetActive(true);
        minionHpBarController = temp.GetComponent<HPBarController>();
        minionHpBarController.CreateHpLine(Character.totalAttr.maxHP);

        if (tag == "Player")
        {
            if (minionHpBarController != null)
            {
                minionHpBarController.ChangeColorToPlayerHp();
            }
        }
        else if (tag == "Enemy")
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
