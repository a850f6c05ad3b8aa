using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One of a controller's ability slots, with the HUD parts HUDCharUI hands it: Update shows the
/// remaining cooldown as a fill and a number, and plays the animators when the skill is ready again.
/// </summary>
public class SkillSlot
{
    public BaseSkill Skill { get; private set; }
    public bool IsSkill { get { return Skill != null; } }

    public Image fillCooldown;
    public Text txtCooldown;
    public Animator animCooldown;
    public Animator animScale;
    /// <summary>Set by SkillCooldownManager when the shown value differs from the skill's own timer.</summary>
    public Func<float> FuncGetCooldownTimerUI;

    float lastTimer;

    public void SetAsSkill(BaseSkill skill)
    {
        Skill = skill;
        lastTimer = 0;
    }

    public void Clear()
    {
        Skill = null;
        FuncGetCooldownTimerUI = null;
        if (fillCooldown != null) fillCooldown.fillAmount = 0;
        if (txtCooldown != null) txtCooldown.text = string.Empty;
    }

    public void Update()
    {
        if (Skill == null)
        {
            return;
        }
        float timer = FuncGetCooldownTimerUI != null ? FuncGetCooldownTimerUI() : Skill.cooldownTimer;
        if (timer < 0)
        {
            return;
        }
        if (fillCooldown != null)
        {
            fillCooldown.fillAmount = Skill.timeCooldown > 0 ? Mathf.Clamp01(timer / Skill.timeCooldown) : 0;
        }
        if (txtCooldown != null)
        {
            txtCooldown.text = timer > 0 ? Mathf.CeilToInt(timer).ToString() : string.Empty;
        }
        if (lastTimer > 0 && timer <= 0)
        {
            if (animCooldown != null) animCooldown.SetTrigger("Ready");
            if (animScale != null) animScale.SetTrigger("Ready");
        }
        lastTimer = timer;
    }
}
