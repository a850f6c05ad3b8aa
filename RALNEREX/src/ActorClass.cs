using UnityEngine;

/// <summary>
/// A fighter's class: its id and level and the base stats of that id from ConfigCharacter.
/// Plain ActorClass is used for summoned troops (ids of 2000000 and above).
/// </summary>
public class ActorClass
{
    public int id;
    public int level = 1;
    public BaseAttribute baseStat;
    protected GameObject owner;

    public virtual bool IsSummonClass { get { return true; } }

    public virtual void Init(GameObject owner)
    {
        this.owner = owner;
        ConfigCharacterRecord record = SGConfigManager.configCharacter != null ? SGConfigManager.configCharacter.GetCharacterByID(id) : null;
        baseStat = record != null ? record.GetBaseAttributes() : new BaseAttribute();
    }

    public virtual void Update()
    {
    }
}
