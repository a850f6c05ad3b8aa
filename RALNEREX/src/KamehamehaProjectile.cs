/*
 * Deals damage 0.3 s after each object first enters the trigger, leaving setup and collision
 * handling to BaseProjectile. OnTriggerEnter filters colliders by tag, records each object once
 * and starts a Delay coroutine for it. Delay skips the hit if the collider is gone or its
 * controller is deflecting at that moment. Otherwise it runs the object's GetHitAction, spawns a
 * short-lived collideFx copy and plays the hit sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class KamehamehaProjectile : BaseProjectile
{
    /// <summary>
    /// This class never clears the list, so an object can be damaged at most once during this
    /// component's lifetime.
    /// </summary>
    private List<GameObject> listColider = new List<GameObject>();
    public override void Init(ActionTargetInfo actTargetInfo)
    {
        base.Init(actTargetInfo);
       
    }
    IEnumerator Action()
    {
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < listColider.Count; i++)
        {
            if (listColider[i].gameObject != null)
            {
                BaseAction tempAct = listColider[i].GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                ActionTargetInfo m_actTargetInfo = new ActionTargetInfo();
                m_actTargetInfo.self = listColider[i];
                GameController.ExecuteActions(tempAct, m_actTargetInfo, new HitInfo { damage = _totalDamage, isAbilityDmg = true });
                if (collideFx != null) {
                    GameObject temp = Instantiate(collideFx);
                    temp.transform.position = listColider[i].transform.position;
                    temp.SetActive(true);
                    Destroy(temp, 0.5f);
                }
            }
        }
    }
    protected override void OnCollideTarget()
    {
        base.OnCollideTarget();
    }
    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }
    /// <summary>
    /// &amp;&amp; binds tighter than ||. A Skeleton is hit only if its MinionController tagOwner
    /// differs from the owner's tag. Any other object is hit if its tag differs from the owner's.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
          if ( (other).tag == "Skeleton" && (other).GetComponent<MinionController>().tagOwner != owner.tag || other.tag != owner.tag && other.tag != "Skeleton"){
            if (!listColider.Contains(other.gameObject))
            {
                listColider.Add(other.gameObject);
                StartCoroutine(Delay(other));
            }
        }
    }
    IEnumerator Delay(Collider other)
    {
        yield return new WaitForSeconds(0.3f);
        // Deflection is checked after the delay, so an object that starts deflecting within 0.3 s
        // of entering takes no damage.
        if (other != null && !other.gameObject.GetComponent<BaseController>().IsDeflect )
        {
            BaseAction tempAct = other.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
            ActionTargetInfo m_actTargetInfo = new ActionTargetInfo();
            m_actTargetInfo.self = other.gameObject;
            GameController.ExecuteActions(tempAct, m_actTargetInfo, new HitInfo { damage = _totalDamage, isAbilityDmg = true, isProjectileDmg = true, rangeProjectile = this.range });
            if (collideFx != null)
            {
                GameObject temp = Instantiate(collideFx);
                // The effect sits at height 1 at the object's x and z, whatever the object's own
                // height.
                temp.transform.position = new Vector3(other.gameObject.transform.position.x,1, other.gameObject.transform.position.z);
                temp.SetActive(true);
                Destroy(temp, 0.5f);
            }
            if (hitSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(hitSoundClip);
            }
        }
       
    }

}
