/*
 * A skill slot view with its icon, cooldown image, id and target type; OnSkillCasting passes the
 * cast skill to OnSkillStartCooldownComp when a handler is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotSkillComp : MonoBehaviour
{
    public Image icon;
    public Image imgCooldown;
    public int id;
    public AbilityTargetType targetType;

    public System.Action<BaseSkill> OnSkillStartCooldownComp;

    public void OnSkillCasting(BaseSkill skill)
    {
        if (OnSkillStartCooldownComp != null)
        {
            OnSkillStartCooldownComp(skill);
        }
    }
}
