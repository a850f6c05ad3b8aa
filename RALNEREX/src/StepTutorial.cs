/// <summary>
/// Tutorial steps in declaration order, numbered 0 (TutorialIntro) to 9 (TutorialBattle4).
/// </summary>
public enum StepTutorial
{
    TutorialIntro,
    TutorialEquipAbility,
    TutorialBattle1,
    TutorialEquipEquipment,
    TutorialBattle2,
    TutorialBattle3,
    TutorialOpenChest2,
    TutorialUpgradeAbility,
    TutorialUpgradeEquipment,
    TutorialBattle4
}
