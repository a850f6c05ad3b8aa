/*
 * Sends a projectile toward a point beside the caster and, when it arrives, spawns a shadow clone
 * there that copies the caster's model, weapon and skill levels and wears the shadow material.
 * OnCastingSkill reads the damage percent and stores the caster's controller. OnPerformSkill
 * applies the enrage bonus, creates the projectile and sets canShoot, and Update then moves the
 * projectile each frame and builds the clone on arrival. SwapPosition, started at spawn, tints the
 * clone's weapons, waits `duration`, plays the swap effects and exchanges the two positions. The
 * fields go, goController and fxCast are shared by Update, SwapPosition and OnBeInterrupted.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Fires a projectile that spawns a shadow clone of the caster beside them. The clone copies the
/// caster's weapon and skills, and after `duration` the caster and clone swap places.
/// </summary>
public class LivingShadowSkill : BaseSkill
{
    /// <summary>
    /// Clone prefab used when the caster is tagged Player; every other tag gets enemyClone.
    /// </summary>
    public GameObject playerClone;
    public GameObject enemyClone;
    /// <summary>
    /// Gap between the swap effects appearing and the positions actually being exchanged.
    /// </summary>
    public float timeSwapFx = 0.2f;
    public float duration = 5;
    public Material shadowMaterial;
    /// <summary>
    /// Replaced on every cast by the level's DamagePercent, then handed to the clone as
    /// damageDealLivingShadow.
    /// </summary>
    public float dealDamage = 25;
    BaseController selfController;
    GameObject fxCast;
    /// <summary>
    /// The current clone; Update places fxCast on it and SwapPosition moves and destroys it.
    /// </summary>
    GameObject go;
    BaseController goController;
    /// <summary>
    /// True from perform until the projectile arrives; only then does Update move the projectile.
    /// </summary>
    bool canShoot;
    GameObject projectile;
    /// <summary>
    /// posInst is where the clone stands; posEndFx, one unit above it, is the projectile's target.
    /// </summary>
    Vector3 posInst;
    Vector3 posEndFx;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        // Display values are stored as strings; the cooldown is rounded to one decimal, e.g. 7.34
        // shows as 7.3.
        this.specification.Add("duration", duration.ToString());
        this.specification.Add("cooldown", System.Math.Round(timeCooldown, 1).ToString());
        this.specification.Add("castRange", castRange.ToString());
        this.specification.Add("effectRange", radius.ToString());
    }

    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        if (IsCasting)
        {
        }

        // Config for the current level overrides the inspector value of dealDamage on each cast.
        var dic = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(this.level);
        BaseStat statDealDamage = dic[StatAbilityAndEquipment.DamagePercent];
        dealDamage = statDealDamage.Value;
        // Set at cast time; OnBeInterrupted treats a non-null value as a sign that a cast began.
        selfController = actTargetInfo.self.GetComponent<BaseController>();
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        if (selfController.IsEnrage)
        {
            // Percent of max HP missing; e.g. maxHP 1000 and currentHP 600 gives 40.
            float hpLost = (float)(selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / selfController.Character.totalAttr.maxHP * 100f;
            // With hpLost 40, percentHPLost 10 and percentDamageIncrease 5, a baseDamage of 100
            // gains round(40 / 10 * 5 / 100 * 100) = 20 and becomes 120.
            baseDamage += (int)System.Math.Round((hpLost / selfController.percentHPLost * selfController.percentDamageIncrease / 100 * baseDamage));
        }
        // Instantiated rather than pooled; Update destroys it when it reaches posEndFx.
        projectile = Instantiate<GameObject>(skillEffect.projectilePrefab);
        projectile.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
        // Clone spot: two units ahead and one to the right of the caster.
        posInst = actTargetInfo.self.transform.position + (actTargetInfo.self.transform.forward * 2) + actTargetInfo.self.transform.right;
        posEndFx = posInst + new Vector3(0, 1, 0);
        // Starts the flight; the clone is built in Update, not here.
        canShoot = true;
    }

    void Loop(Transform tran)
    {
        // Goes down the tree until it finds renderers. Particle systems keep their own material,
        // and their children are searched instead.
        foreach (Transform tra in tran)
        {
            if (tra.GetComponent<Renderer>() != null && tra.GetComponent<ParticleSystem>() == null)
            {
                // Assigning material rather than sharedMaterial changes only this renderer.
                tra.GetComponent<Renderer>().material = shadowMaterial;
            }
            else
            {
                Loop(tra);
            }
        }
    }

    IEnumerator SwapPosition()
    {
        // Waits a frame so the clone's weapons, attached by InitWeapon, exist before they get the
        // shadow material.
        yield return new WaitForSeconds(0.01f);
        // Only weapon objects that carry their own Renderer are tinted; their children are not
        // searched, unlike in Loop.
        for (int i = 0; i < goController.Character.listWeaponAttached.Count; i++)
        {
            // This local go is the weapon and hides the clone field only inside the loop; after
            // it, go refers to the clone again.
            GameObject go = goController.Character.listWeaponAttached[i];
            if (go.GetComponent<Renderer>() != null)
            {
                go.GetComponent<Renderer>().material = shadowMaterial;
            }
        }

        // The clone's lifetime counts from its spawn in Update, not from the perform step.
        yield return new WaitForSeconds(duration);
        for (int it = 0; it < goController.Character.skills.Count; it++)
        {
            goController.Character.skills[it].StopPreview();
        }
        // The clone is destroyed 1.5 s later, which leaves time for the swap at timeSwapFx
        // seconds.
        Destroy(go, 1.5f);
        // Update keeps fxCast on the clone until it is destroyed one second from here.
        Destroy(fxCast, 1f);
        // One swap effect at the caster and one at the clone, each returned to the pool after 0.7
        // s.
        GameObject fxSelf = ADPoolManager.instance.GetPooledObject("Living shadow swap");
        fxSelf.transform.position = actTargetInfo.self.transform.position + new Vector3(0, 1, 0);
        fxSelf.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fxSelf, 0.7f);

        GameObject fxGo = ADPoolManager.instance.GetPooledObject("Living shadow swap");
        fxGo.transform.position = go.transform.position + new Vector3(0, 1, 0);
        fxGo.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fxGo, 0.7f);
        yield return new WaitForSeconds(timeSwapFx);

        // No swap if the caster died or the clone is already gone.
        if (!selfController.Character.IsDied && go != null)
        {
            // Plain exchange of the two positions through a temporary.
            Vector3 temp = actTargetInfo.self.transform.position;
            actTargetInfo.self.transform.position = go.transform.position;
            go.transform.position = temp;
        }

        // With the defaults this point comes 1.0 s after the clone's Destroy was scheduled, before
        // its removal at 1.5 s, so go is still readable below.
        yield return new WaitForSeconds(0.8f);
        if (skillEffect.finishedCastFx != null)
        {
            // After the swap, the clone stands where the caster was, so this effect marks the
            // caster's old spot.
            GameObject go1 = Instantiate<GameObject>(skillEffect.finishedCastFx);
            go1.transform.position = go.transform.position + new Vector3(0, 0.5f, 0);
            go1.SetActive(true);
            Destroy(go1, 1f);
        }
    }

    protected override void OnBeInterrupted()
    {
        // fxCast is destroyed only if a cast reached OnCastingSkill.
        if (selfController != null)
        {
            Destroy(fxCast);
        }
    }

    protected override void Update()
    {
        base.Update();

        if (fxCast != null && go != null)
        {
            // Keeps the cast effect just above the clone's feet while both exist.
            fxCast.transform.position = go.transform.position + new Vector3(0, 0.05f, 0);
        }

        if (canShoot)
        {
            // Moves at 10 units per second; the clone spawns once the projectile is within 0.2 of
            // its end point.
            projectile.transform.position = Vector3.MoveTowards(projectile.transform.position, posEndFx, Time.deltaTime * 10);
            if (Vector3.Distance(projectile.transform.position, posEndFx) < 0.2f)
            {
                canShoot = false;
                Destroy(projectile);
                if (actTargetInfo.self.tag.Equals("Player"))
                {
                    go = Instantiate<GameObject>(playerClone) as GameObject;
                }
                else
                {
                    go = Instantiate<GameObject>(enemyClone) as GameObject;
                }
                go.name = "LivingShadow";
                goController = go.GetComponent<BaseController>();
                go.transform.position = posInst;
                // The clone cannot attack, cast, move or be targeted; it copies the caster's
                // skills only to cast them through IsLivingShadow with reduced damage.
                goController.allowNormalAttack = false;
                goController.allowUseSkill = false;
                goController.canMove = false;
                goController.Character.canBeTargeted = false;
                goController.IsLivingShadow = true;
                // The clone's own damage percent comes from this skill's config value.
                goController.damageDealLivingShadow = dealDamage;

                // Outside the ability demo, a player clone has manual casting turned off.
                if (actTargetInfo.self.tag == "Player" && !ManualSingletonMono<GameController>.Instance.isDemoAbility)
                {
                    go.GetComponent<PlayerController>().isCastingManual = false;
                }

                // Turning the agent off and on again places it at the new position, not the
                // prefab's.
                goController.Navigation.agent.enabled = false;
                goController.Navigation.agent.enabled = true;
                // The prefab's model is swapped for the caster's character when they differ.
                if (goController.Character.characterId != selfController.Character.characterId)
                {
                    // The caster's model is loaded, parented under the clone and passed to
                    // ChangeCharacterModel.
                    GameObject charLiving = SGResourceManager.LoadCharacterPrefabByID(selfController.Character.characterId);
                    charLiving.transform.SetParent(go.transform);
                    goController.Character.ChangeCharacterModel(charLiving.GetComponent<CharacterTransform>());
                }
                // The clone takes the caster's weapon type and equipped weapon id, so it carries
                // the same weapon.
                goController.Character.weaponType = selfController.Character.weaponType;
                goController.Character.InitWeapon(selfController.Character.weaponEquippedId, 1, 1, 0, null);
                // Empty slots and failed lookups are skipped. Innate skills come from the innate
                // table and all others from the ability table.
                for (int i = 0; i < selfController.skillSlots.Count; i++)
                {
                    BaseSkill skill = null;
                    if (selfController.skillSlots[i].Skill != null)
                    {
                        if (selfController.skillSlots[i].Skill.targetType != AbilityTargetType.Innate)
                        {
                            skill = SGResourceManager.GetAbilityByID(selfController.skillSlots[i].Skill.id);
                        }
                        else
                        {
                            skill = SGResourceManager.GetInnateAbilityByID(selfController.skillSlots[i].Skill.id);
                        }

                        if (skill != null)
                        {
                            // This go is the loaded skill object and hides the clone field only
                            // inside this block.
                            GameObject go = SGGameObjectUtils.LoadGameObject(skill.gameObject, true);
                            // Each copied skill keeps the caster's level for that slot.
                            go.GetComponent<BaseSkill>().level = selfController.skillSlots[i].Skill.level;
                            // Added before the clone is activated further down.
                            goController.startingSkills.Add(go);
                        }
                    }
                }
                GameObject gameobject = goController.AniCtrl.animator.gameObject;
                foreach (Transform transfrom in gameobject.transform)
                {
                    // Rig and motion bones are skipped; only mesh children get the shadow
                    // material.
                    if (!transfrom.name.Contains("Motion") && !transfrom.name.Contains("Pelvis") && !transfrom.name.Contains("Root") && !transfrom.name.Contains("Rig"))
                    {
                        if (transfrom.GetComponent<Renderer>() != null)
                        {
                            transfrom.GetComponent<Renderer>().material = shadowMaterial;
                        }
                        else
                        {
                            Loop(transfrom);
                        }
                    }
                }
                // The clone stays inactive until its model, weapon, skills and materials are all
                // in place.
                go.SetActive(true);

                if (skillEffect.onCastingFx != null)
                {
                    // Instantiated rather than pooled and also stored on the clone's controller.
                    fxCast = Instantiate<GameObject>(skillEffect.onCastingFx);
                    fxCast.transform.position = go.transform.position + new Vector3(0, 0.05f, 0);
                    goController.fxCastLivingShadow = fxCast;
                }

                if (skillEffect.finishedCastFx != null)
                {
                    // Short burst at the spawn point, destroyed after one second.
                    GameObject go1 = Instantiate<GameObject>(skillEffect.finishedCastFx);
                    go1.transform.position = go.transform.position + new Vector3(0, 0.5f, 0);
                    go1.SetActive(true);
                    Destroy(go1, 1f);
                }
                // The clone is registered on the caster's controller.
                selfController.listLivingShadowObjs.Add(go);
                // SwapPosition reads go and goController, so it is started only after both are
                // set.
                StartCoroutine(SwapPosition());
            }
        }
    }

    /// <summary>
    /// Casts are always allowed unless the caster is an Enemy-tagged bot under AI control with
    /// castRange other than 100.
    /// </summary>
    public override bool CanPerform(BaseController self, BaseController target)
    {
        //if bot is AI controled
        if (castRange != 100 && ManualSingletonMono<GameController>.Instance.botWithAI && self.tag.Equals("Enemy"))
        {
            for (int i = 0; i < self.skillSlots.Count; i++)
            {
                // An AI bot uses the shadow only when another offensive or summon skill will be
                // ready within 1.5 s.
                if (self.skillSlots[i].Skill == null)
                {
                    continue;
                }
                AbilityTargetType targetType = self.skillSlots[i].Skill.targetType;
                if (targetType == AbilityTargetType.Summon || targetType == AbilityTargetType.TargetArea 
                    || targetType == AbilityTargetType.TargetUnit || targetType == AbilityTargetType.AOE
                    || targetType == AbilityTargetType.TargetDirection)
                {
                    // The shadow skill itself never counts; e.g. a cooldownTimer of 1.2 qualifies
                    // and 2.0 does not.
                    if (self.skillSlots[i].Skill.id != id && self.skillSlots[i].Skill.cooldownTimer <= 1.5f)
                    {
                        return true;
                    }
                }
            }
            // No other qualifying skill is close enough to ready, so the AI holds the shadow.
            return false;
        }
        return true;
    }
}
