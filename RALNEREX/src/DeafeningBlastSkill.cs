/*
 * Fires pushing blasts. Cast reads damage percent, blast count and push duration from config and,
 * with IsDingDingDing set, scales castTimer by the repeat count. It then waits for the
 * controller's ReadySkill flag before firing one burst per count, 0.4 s apart. Each burst builds a
 * prefab chosen by level and configures each child projectile with push duration, caster info,
 * damage and range before activating it. Perform only notifies the character that the skill is in
 * use.
 */
using System.Collections;
using UnityEngine;

public class DeafeningBlastSkill : BaseSkill
{
    BaseController selfController;
    public int numBlasts = 3;
    public float pushDuration = 0.5f;
    public float percentDam = 100;
    public GameObject SixDeafensingBlast;
    public GameObject TwelveDeafensingBlast;
    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        specification.Add("castRange", castRange.ToString());
        specification.Add("effectRange", radius.ToString());
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting == true && skillEffect.onCastingFx != null)
        {
            Instantiate(skillEffect.onCastingFx);
        }

        ConfigAbilityStatsRecord data = SGConfigManager.configAbilityStats.GetConfigByid(this.id);
        var dataLevel = data.GetDicStatByLevel(this.level);

        var stateDam = dataLevel[StatAbilityAndEquipment.DamagePercent];
        var stateBlastChance = dataLevel[StatAbilityAndEquipment.NumBlast];
        var statePushMaxMin = dataLevel[StatAbilityAndEquipment.PushDuration];

        // The damage percent is cut to a whole number before it is stored.
        percentDam = (int)stateDam.Value;
        numBlasts = (int)stateBlastChance.Value;
        pushDuration = statePushMaxMin.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if (selfController.IsDingDingDing == true)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // The cast time grows with the repeat count: count 3 triples castTimer.
            this.castTimer *= selfController.currentCountDingDingDing;
        }

        StartCoroutine(WaitReady()); //Chờ Action Anim của player gọi Event.
    }

    protected override void OnPerformSkill()
    {
        var temp = actTargetInfo.self.GetComponent<BaseController>();
        if (animPerformInfo != null && animPerformInfo.Length > 0)
        {
            // Only called when perform animation info exists.
            temp.Character.OnAboutUseSkill(this , true);
        }
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
        }

    }

    IEnumerator WaitReady()
    {
        while (!selfController.ReadySkill)
        {
            yield return null;
        }
        // Cleared so the next cast waits for a new signal.
        selfController.ReadySkill = false;
        StartCoroutine(DingDingDing());
    }

    IEnumerator DingDingDing()
    {
        // One burst per count from the controller, 0.4 s apart.
        for (int i = 0; (i < selfController.currentCountDingDingDing); i++)
        {
            StartCoroutine(Action_Coroutine());
            yield return new WaitForSeconds(0.4f);
        }
    }

    IEnumerator Action_Coroutine()
    {
        yield return null;
        if (skillEffect.finishedCastFx != null)
        {
            GameObject tempFx = Instantiate(skillEffect.finishedCastFx);
            tempFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0f, 0.05f, 0f);
            tempFx.SetActive(true);
            // The ground effect lasts one second less than skillDuration.
            Destroy(tempFx, skillDuration - 1);
        }

        GameObject go = null;
        // Level 1 uses projectilePrefab, level 2 SixDeafensingBlast, level 3
        // TwelveDeafensingBlast.
        switch (level)
        {
            case 1:
                go = Instantiate(skillEffect.projectilePrefab);
                break;
            case 2:
                go = Instantiate(SixDeafensingBlast);
                break;
            case 3:
                go = Instantiate(TwelveDeafensingBlast);
                break;
            default:
                break;
        }
        go.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 0.5f, 0);

        Transform targeTrans = actTargetInfo.targeted.transform;
        Vector3 targetDir = targeTrans.position - actTargetInfo.self.transform.position;
        // RotateTowards turns at most 5*deltaTime radians from the caster's forward toward the
        // target; at 60 fps that is about 0.083 rad, so the burst mostly follows the caster's
        // facing.
        float step = 5 * Time.deltaTime;
        Vector3 newDir = Vector3.RotateTowards(actTargetInfo.self.transform.forward, targetDir, step, 0f);
        go.transform.rotation = Quaternion.LookRotation(newDir);

        // Each direct child is a projectile carrying both DeafensingBlastProjectile and
        // BaseProjectile.
        foreach (Transform element in go.transform)
        {
            GameObject go_Proj = element.gameObject;
            element.GetComponent<DeafensingBlastProjectile>().duration = pushDuration;
            element.GetComponent<BaseProjectile>().Init(actTargetInfo);
            // The same damage is computed for every child: atkDamage times percentDam/100, then
            // scaled for a living shadow.
            int tempvalue = (int)System.Math.Round(actTargetInfo.self.GetComponent<BaseCharacter>().totalAttr.atkDamage * percentDam / 100);
            if (selfController.IsLivingShadow)
            {
                tempvalue = (int)System.Math.Round(selfController.damageDealLivingShadow / 100 * tempvalue);
            }
            element.GetComponent<BaseProjectile>().TotalDamage = tempvalue;
            element.GetComponent<BaseProjectile>().range = castRange;
        }
        go.SetActive(true); // Active tat ca con
        // The whole burst is removed 1 s after the push duration.
        Destroy(go, pushDuration + 1);
    }
}
