/// <summary>
/// The player's fighter in a battle. It plays like PlayerDemoController (automatic fight, or tap
/// control when manualControl is on); with isCastingManual the player picks the skills, so none is
/// used automatically.
/// </summary>
public class PlayerController : PlayerDemoController
{
    public bool isCastingManual;
    public bool switchFighter;
    /// <summary>Id of the skill whose slot shows the "cast now" arrow.</summary>
    public int idSkillArrowSlot;

    public PlayerController()
    {
        manualControl = false;
    }

    protected override void Update()
    {
        bool autoSkill = allowUseSkill;
        allowUseSkill = autoSkill && !isCastingManual;
        base.Update();
        allowUseSkill = autoSkill;
    }

    /// <summary>The index of the slot holding the skill with this id, or -1.</summary>
    public int FindSkillInSlot(int skillId)
    {
        return skillSlots.FindIndex(x => x.Skill != null && x.Skill.id == skillId);
    }
}
