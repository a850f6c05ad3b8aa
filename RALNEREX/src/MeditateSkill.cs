/*
 * A channelled self-heal. When casting starts, the skill reads the per-second heal for this level,
 * may scale the cast time for Ding Ding Ding, and shows a following effect. It computes the heal
 * as a flat amount plus a percentage of max HP, sets IsMeditate and starts HealHP_Action, which
 * heals once per second while castTimer is above zero. Perform or an interrupt clears IsMeditate,
 * and an interrupt also stops the healing. AI enemy bots only choose it at half HP or below.
 */
using System.Collections;
using UnityEngine;

public class MeditateSkill : BaseSkill
{
    public float healHP = 7;
    public float percentHP = 1;
    float HPHeal = 10;
    BaseController selfController;
    private GameObject castFx;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        this.specification.Add("duration", this.timeCast.ToString());
        this.specification.Add("cooldown", System.Math.Round(this.timeCooldown, 1).ToString());
        this.specification.Add("healPercent", percentHP.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(this.level);
        BaseStat statHealHP = dic[StatAbilityAndEquipment.Healing_sec];
        healHP = statHealHP.Value;
        selfController = actTargetInfo.self.GetComponent<BaseController>();
        if (selfController.IsDingDingDing)
        {
            selfController.currentCountDingDingDing = selfController.DingDingDingCaculate();
            // Stretches the channel. A count of 2 turns 5 s into 10 s and roughly doubles the heal
            // ticks.
            castTimer *= selfController.currentCountDingDingDing;
        }

        if (skillEffect.onCastingFx != null)
        {
            castFx = ADPoolManager.instance.GetPooledObject("Meditate cast");
            castFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
            castFx.SetActive(true);
            // The effect is disabled after the full, possibly stretched, cast time.
            ADPoolManager.instance.InactiveAfterFunc(castFx, castTimer);
        }
        // Computed once per cast. With healHP 7, percentHP 1 and maxHP 2000, each tick heals 27;
        // max HP changes during the channel are not reflected.
        HPHeal = healHP + percentHP / 100 * selfController.Character.totalAttr.maxHP;

        selfController.IsMeditate = true;

        StartCoroutine(HealHP_Action());
    }

    protected override void OnPerformSkill()
    {
        BaseController performController = actTargetInfo.self.GetComponent<BaseController>();
        if (animPerformInfo != null && animPerformInfo.Length > 0)
        {
            performController.Character.OnAboutUseSkill(this, true);
        }
        selfController.IsMeditate = false;
    }

    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
            selfController.IsMeditate = false;
            if (castFx != null)
            {
                castFx.SetActive(false);
            }
        }
        // This ends the healing loop, so no further ticks arrive after an interrupt.
        StopAllCoroutines();
    }

    IEnumerator HealHP_Action()
    {
        // The first heal happens immediately when the coroutine starts, then once per second. Each
        // amount is truncated to an int, so 27.5 heals 27.
        while (castTimer > 0)
        {
            if (performSoundClip != null)
            {
                SfxController.Sound.PlayOneShotReplay(performSoundClip);
            }
            selfController.OnLifeSteal((int)HPHeal);
            yield return new WaitForSeconds(1);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (castFx != null)
        {
            // Each frame the effect follows the character, one unit above.
            castFx.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
        }
    }

    public override bool CanPerform(BaseController self, BaseController target)
    {
        //if bot is AI controled
        if (castRange != 100 && ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            // AI enemy bots meditate only at or below half their max HP; for example, 1000 of 2000
            // qualifies.
            if (self.Character.currentHP <= self.Character.totalAttr.maxHP * 0.5f)
            {
                return true;
            }
            return false;
        }
        return true;
    }
}
