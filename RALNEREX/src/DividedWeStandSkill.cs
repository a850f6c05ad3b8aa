/*
 * Spawns weakened copies of the caster that share its model, weapon, attributes and skills. On
 * cast, a caster whose name contains "Clone" stops the skill at once. Any other caster reads the
 * clone count for its level from config and caches its controller. On perform, each clone is
 * created from the player or enemy prefab, chosen by the caster's tag. It is placed, has its stats
 * scaled by percentDividedWeStand, receives copies of the caster's skills, is activated and is
 * added to the caster's listCloneObjs. The cast step must run first, because perform reads
 * selfController and numClone.
 */
using System.Collections.Generic;
using UnityEngine;

public class DividedWeStandSkill : BaseSkill
{
    public GameObject playerClone;

    public GameObject enemyClone;

    /// <summary>
    /// The default is replaced on every real cast by the config stat "numClone". The float value is
    /// truncated, so 2.9 becomes 2.
    /// </summary>
    public int numClone = 1;

    /// <summary>
    /// This percent scales each clone's max HP and attack damage and is stored on the clone's
    /// controller. Skills such as FinalExplosion and Hook read it back there to cut their damage
    /// when IsDividedWeStand is set.
    /// </summary>
    public float percentDividedWeStand = 50;

    private BaseController selfController;
    private GameObject fxCast;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
    }

    protected override void OnCastingSkill()
    {
        // Unity's Instantiate appends "(Clone)" to object names, so a spawned clone that later
        // casts this copied skill takes the Stop branch instead of multiplying.
        if (!actTargetInfo.self.name.Contains("Clone"))
        {
            base.OnCastingSkill();

            // Indexing with "numClone" throws KeyNotFoundException if the config for this level
            // lacks that key.
            Dictionary<string, BaseStat> dic = SGConfigManager.configAbilityStats.GetConfigByid(this.id).GetDicStatByLevel(this.level);
            BaseStat _dividedWeStand = dic["numClone"];
            numClone = (int)_dividedWeStand.Value;

            selfController = actTargetInfo.self.GetComponent<BaseController>();
        }
        else
        {
            Stop();
        }
    }

    /// <summary>
    /// These fields are reused for every clone in the loop, so after perform they hold only the
    /// last clone spawned.
    /// </summary>
    private GameObject go;
    private BaseController goController;
    protected override void OnPerformSkill()
    {
        if (!actTargetInfo.self.name.Contains("Clone"))
        {
            base.OnPerformSkill();

            // The index starts at 1 so that each clone gets a distinct sideways offset.
            for (int i = 1; i <= numClone; i++)
            {
                if(actTargetInfo.self.tag.Equals("Player"))
                {
                    go = Instantiate(playerClone);
                }
                else
                {
                    go = Instantiate(enemyClone);
                }
                // Joining the caster's parent keeps clones in the same part of the hierarchy. The
                // world position is set afterwards.
                if (actTargetInfo.self.transform.parent != null)
                {
                    go.transform.parent = actTargetInfo.self.transform.parent;
                }

                goController = go.GetComponent<BaseController>();
                // Each clone sits 2 units ahead of the caster and i/2 units to its right. With
                // numClone 3, the offsets to the right are 0.5, 1.0 and 1.5.
                go.transform.position = actTargetInfo.self.transform.position + actTargetInfo.self.transform.forward * 2f + actTargetInfo.self.transform.right * (i) / 2f;

                // These flags on the clone's controller make its own skills scale their damage
                // down, and parentObj links the clone back to its caster.
                goController.IsDividedWeStand = true;
                goController.percentDividedWeStand = percentDividedWeStand;
                goController.parentObj = actTargetInfo.self;
                if (GameController.Instance.isDemoAbility)
                {
                    goController.allowUseSkill = false;
                }
                // Switching the NavMeshAgent off and on restarts it after the transform has been
                // moved.
                goController.Navigation.agent.enabled = false;
                goController.Navigation.agent.enabled = true;
                // The caster's model is loaded and swapped in only when the clone prefab's
                // character id differs from the caster's.
                if (goController.Character.characterId != selfController.Character.characterId)
                {
                    GameObject model = SGResourceManager.LoadCharacterPrefabByID(selfController.Character.characterId);
                    model.transform.SetParent(go.transform);
                    goController.Character.ChangeCharacterModel(model.GetComponent<CharacterTransform>());
                }
                goController.Character.weaponType = selfController.Character.weaponType;
                goController.Character.InitWeapon(selfController.Character.weaponEquippedId, 1, 1, 0);
                // A fresh CharacterAttribute is filled from the caster's totals, so the scaling
                // below writes to a new object rather than to the caster's totalAttr instance.
                goController.Character.totalAttr = new CharacterAttribute();
                goController.Character.totalAttr.CloneAttribute(selfController.Character.totalAttr);
                // Speeds are captured unscaled. Only max HP and attack damage are reduced.
                goController.Character.originalAtkSpeed = goController.Character.totalAttr.atkSpeed;
                goController.Character.originalMoveSpeed = goController.Character.totalAttr.movSpeed;
                goController.Character.totalAttr.maxHP = (int)System.Math.Round(percentDividedWeStand / 100 * goController.Character.totalAttr.maxHP);
                // The clone starts at its scaled max: with 1000 max HP at 50 percent, 500 of 500.
                goController.Character.currentHP = goController.Character.totalAttr.maxHP;
                // Math.Round uses banker's rounding: at 50 percent, an attack damage of 37 gives
                // 18.5, which rounds to 18.
                goController.Character.totalAttr.atkDamage = (float)System.Math.Round(percentDividedWeStand / 100 * goController.Character.totalAttr.atkDamage);

                // For each occupied skill slot, the matching ability prefab is looked up by id,
                // using the innate table for Innate skills. A copy is loaded at the caster's level
                // and added to startingSkills before the clone is activated. Ids with no prefab
                // are skipped.
                for (int j = 0; j < selfController.skillSlots.Count; j++)
                {
                    if (selfController.skillSlots[j].Skill != null)
                    {
                        BaseSkill obj = null;
                        if (selfController.skillSlots[j].Skill.targetType != AbilityTargetType.Innate)
                        {
                            obj = SGResourceManager.GetAbilityByID(selfController.skillSlots[j].Skill.id);
                        }
                        else
                        {
                            obj = SGResourceManager.GetInnateAbilityByID(selfController.skillSlots[j].Skill.id);
                        }
                        if (obj != null)
                        {
                            GameObject go1 = SGGameObjectUtils.LoadGameObject(obj.gameObject, true);
                            go1.GetComponent<BaseSkill>().level = selfController.skillSlots[j].Skill.level;
                            goController.startingSkills.Add(go1);
                        }
                    }
                }
                go.SetActive(true);
                selfController.listCloneObjs.Add(go);
                
                // The check is on finishedCastFx, but what is shown is the pooled "Smoke summon"
                // object. It appears 1 unit above each clone and is returned after 1 second.
                if (skillEffect.finishedCastFx != null)
                {
                    fxCast = ADPoolManager.instance.GetPooledObject("Smoke summon");
                    fxCast.transform.position = go.transform.position + new Vector3(0, 1f, 0);
                    fxCast.SetActive(true);
                    ADPoolManager.instance.InactiveAfterFunc(fxCast, 1f);
                }
            }
        }
    }

    protected override void OnBeInterrupted()
    {
        
    }
}
