using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hook thrown by HookSkill (a pooled object): it flies from the hand toward the target; on
/// reaching it the target takes the hit and its status effect and is pulled to the thrower. A hook
/// that flies past range without reaching the target comes back empty.
/// </summary>
public class HookLeader : MonoBehaviour
{
    public int damage;
    public BaseStatusEffect statusEffect;
    public float range = 10f;
    public float speed = 25f;
    public float pullSpeed = 15f;

    Transform hand;
    GameObject target;
    GameObject self;
    Vector3 start;
    bool pulling;

    public void Init(Transform hand, GameObject target, GameObject self)
    {
        this.hand = hand;
        this.target = target;
        this.self = self;
        start = transform.position;
        pulling = false;
    }

    void Update()
    {
        if (target == null || self == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (!pulling)
        {
            Vector3 aim = target.transform.position + Vector3.up;
            transform.position = Vector3.MoveTowards(transform.position, aim, speed * Time.deltaTime);
            if ((transform.position - aim).sqrMagnitude <= 1f)
            {
                pulling = true;
                Interactable interactable = target.GetComponent<Interactable>();
                if (interactable != null)
                {
                    ActionTargetInfo info = new ActionTargetInfo();
                    info.self = target;
                    info.selfTargetedBy = self;
                    BaseAction action = interactable.onGetHit.Find(r => r is GetHitAction);
                    GameController.ExecuteActions(action, info, new HitInfo() { damage = damage, statusEffectOnHit = statusEffect, isAbilityDmg = true });
                }
            }
            else if ((transform.position - start).sqrMagnitude > range * range)
            {
                gameObject.SetActive(false);
            }
            return;
        }

        Vector3 stop = self.transform.position + self.transform.forward * 1.5f;
        stop.y = target.transform.position.y;
        target.transform.position = Vector3.MoveTowards(target.transform.position, stop, pullSpeed * Time.deltaTime);
        transform.position = target.transform.position + Vector3.up;
        if ((target.transform.position - stop).sqrMagnitude <= 0.01f)
        {
            if (hand != null)
            {
                hand.localScale = Vector3.one;
            }
            gameObject.SetActive(false);
        }
    }
}
