/// <summary>
/// A hero's class: like ActorClass, plus maxHP and attack damage grown to the hero's level by
/// the character's growth multiplier.
/// </summary>
public class HeroClass : ActorClass
{
    public BaseAttribute BaseAttributeByLevel { get; private set; }

    public override bool IsSummonClass { get { return false; } }

    public override void Init(UnityEngine.GameObject owner)
    {
        base.Init(owner);
        ConfigCharacterRecord record = SGConfigManager.configCharacter != null ? SGConfigManager.configCharacter.GetCharacterByID(id) : null;
        BaseAttributeByLevel = new BaseAttribute();
        BaseAttributeByLevel.maxHP = record != null ? record.GetValuebyLevel(baseStat.maxHP, level) : baseStat.maxHP;
        BaseAttributeByLevel.atkDamage = record != null ? record.GetValuebyLevel(baseStat.atkDamage, level) : baseStat.atkDamage;
    }
}
