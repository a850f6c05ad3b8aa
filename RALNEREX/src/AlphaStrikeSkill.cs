/*
 * Runs a dash-and-strike skill: the caster dashes through a chain of strikes among nearby targets
 * and leaves a shadow clone at most stops. OnCastingSkill reads the damage percent for the current
 * level and caches the caster's controller. OnPerformSkill starts WaitAlphaStrikeReady, which
 * waits for the controller's ReadySkill flag, attaches a trail, records target positions and
 * computes the first dash end point. Update then moves the caster toward posEndDash each frame and
 * deals one hit per dash. On arrival it picks the next target and, after numAtk dashes, ends the
 * skill. Shadows gathered in listShadow are destroyed when the chain ends or is interrupted, and
 * the IsDash setter restores navigation and targetability.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class AlphaStrikeSkill : BaseSkill
{
    /// <summary>
    /// Clone prefabs: playerClone is used when the caster is tagged "Player", enemyClone for every
    /// other caster.
    /// </summary>
    public GameObject playerClone;
    public GameObject enemyClone;
    public GameObject trail;

    /// <summary>
    /// Delay before each shadow clone is destroyed; the smoke effect for a clone is spawned 0.2
    /// seconds earlier, so with 1 second the smoke appears at 0.8 s.
    /// </summary>
    public float timeDestroyShadow = 1f;
    private List<GameObject> listShadow = new List<GameObject>();
    private GameObject trailObj;
    public Material shadowMaterial;

    BaseController selfController;
    
    /// <summary>
    /// Number of dashes per cast; a shadow is created on every arrival except the last, so 4 dashes
    /// leave 3 shadows.
    /// </summary>
    public int numAtk = 4;
    public float delayAtk = 0.4f;
    /// <summary>
    /// Overwritten from the ability config in OnCastingSkill, so the inspector value only matters
    /// before a cast.
    /// </summary>
    public float percentAtkDamage = 100;
    /// <summary>
    /// Point just past the current target where the dash stops, computed by CalculatePosDash.
    /// </summary>
    Vector3 posEndDash;

    public float speedDash = 10f;
    public float posBack = 1.3f;
    
    GameObject targetObj;
    Vector3 posTarget;

    /// <summary>
    /// Targets and their positions share indices, so listPosTarget[i] is the recorded position of
    /// targetObjsTemp[i].
    /// </summary>
    List<GameObject> targetObjsTemp = new List<GameObject>();
    List<Vector3> listPosTarget = new List<Vector3>();

    bool isDash;
    int currentAtkIndx;
    Vector3 dir;
    /// <summary>
    /// Guards that each dash deals damage once; it is cleared after the hit and set again on
    /// arrival.
    /// </summary>
    bool triggerTakeDamage = true;

    /// <summary>
    /// Setting true turns off the nav agent and makes the caster untargetable. Setting false
    /// re-enables the agent only when the caster is on the floor; otherwise it turns on gravity so
    /// the caster falls first.
    /// </summary>
    bool IsDash
    {
        get { return isDash; }
        set
        {
            isDash = value;
            if (isDash)
            {
                selfController.Navigation.agent.enabled = false;
                selfController.Character.canBeTargeted = false;
            }
            else
            {
                if (selfController.IsOnFloor())
                {
                    selfController.Navigation.agent.enabled = true;
                }
                else
                {
                    selfController.GetComponent<Rigidbody>().useGravity = true;
                }

                selfController.Character.canBeTargeted = true;
            }
        }
    }

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
        specification.Add("cooldown", Math.Round(timeCooldown, 1).ToString());
        specification.Add("duration", Math.Round(skillDuration, 1).ToString());
    }
    
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();
        
        ConfigAbilityStatsRecord confiCastingAbility = SGConfigManager.configAbilityStats.GetConfigByid(id);
        
        Dictionary<string, BaseStat> dicStat = confiCastingAbility.GetDicStatByLevel(level);

        // Only the DamagePercent stat is read; the dictionary indexer throws if the level's stats
        // lack that key.
        BaseStat abilityDamage = dicStat[StatAbilityAndEquipment.DamagePercent];
        percentAtkDamage = abilityDamage.Value;

        selfController = actTargetInfo.self.GetComponent<BaseController>();
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();

        StartCoroutine(WaitAlphaStrikeReady());
    }

    IEnumerator WaitAlphaStrikeReady()
    {
        // Polls once per frame until the controller signals ReadySkill, then clears the flag so
        // the same signal is not reused.
        while (!selfController.ReadySkill)
        {
            yield return null;
        }
        
        selfController.ReadySkill = false;

        // The trail is parented to the model's stomach bone and reset to zero offset so it follows
        // the body during the dashes.
        trailObj = Instantiate(trail);
        trailObj.transform.SetParent(selfController.Character.Model.stomachTrans);
        trailObj.transform.localRotation = Quaternion.identity;
        trailObj.transform.localScale = Vector3.one;
        trailObj.transform.localPosition = Vector3.zero;

        targetObjsTemp = FindTargetsAround(actTargetInfo.self.transform.position);

        // With no targets found nearby, the chain falls back to the single explicitly targeted
        // object.
        if (targetObjsTemp.Count == 0)
        {
            List<GameObject> temp = new List<GameObject>();
            temp.Add(actTargetInfo.targeted);
            targetObjsTemp = temp;
        }

        // Positions are recorded once here, and later target choices compare against these
        // recorded values rather than live positions.
        listPosTarget.Clear();
        for (int i = 0; i < targetObjsTemp.Count; i++)
        {
            listPosTarget.Add(targetObjsTemp[i].transform.position);
        }

        // The first dash always goes at the explicitly targeted object, using its current
        // position.
        CalculatePosDash(actTargetInfo.targeted, actTargetInfo.targeted.transform.position);

        currentAtkIndx = 0;
        IsDash = true;
        triggerTakeDamage = true;
    }

    /// <summary>
    /// Stops coroutines before new smoke coroutines are started below, so the new ones survive.
    /// When not dashing, the stop is delayed by timeDestroyShadow - 0.1 so pending effects can
    /// still finish; with 1 second it fires at 0.9 s, after the 0.8 s smoke.
    /// </summary>
    protected override void OnBeInterrupted()
    {
        if (selfController != null)
        {
            if (gameObject.activeInHierarchy)
            {
                if (!IsDash)
                {
                    StartCoroutine(StopAllCoroutine(timeDestroyShadow - 0.1f));
                }
                else
                {
                    StopAllCoroutines();
                }
            }

            for (int i = 0; i < listShadow.Count; i++)
            {
                if (listShadow[i] != null)
                {
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(DelaySpawnFx(timeDestroyShadow - 0.2f, listShadow[i].transform.position));
                    }
                }

                Destroy(listShadow[i], timeDestroyShadow);
            }

            ShowWeapon(true);
            IsDash = false;
            Destroy(trailObj);
        }
    }

    IEnumerator StopAllCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        StopAllCoroutines();
    }

    /// <summary>
    /// Keeps only the yaw of the caster's rotation each frame so dashing never tilts the body.
    /// </summary>
    protected override void Update()
    {
        if (selfController != null)
        {
            Vector3 rot = actTargetInfo.self.transform.eulerAngles;
            rot.x = 0;
            rot.z = 0;
            actTargetInfo.self.transform.eulerAngles = rot;
        }
        
        if (IsDash)
        {
            // Moves at speedDash units per second; with 10, a dash of 3 units takes 0.3 seconds.
            actTargetInfo.self.transform.position =
                Vector3.MoveTowards(actTargetInfo.self.transform.position, posEndDash, Time.deltaTime * speedDash);
            // The hit lands within 0.3 units of the end point, before the 0.1 arrival check below,
            // so damage precedes choosing the next target.
            if (Vector3.Distance(actTargetInfo.self.transform.position, posEndDash) < 0.3f)
            {
                if (triggerTakeDamage)
                {
                    if (performSoundClip != null)
                    {
                        SfxController.Sound.PlayOneShotReplay(performSoundClip);
                    }

                    if (targetObj != null)
                    {
                        BaseAction action = targetObj.GetComponent<Interactable>().onGetHit.Find(r => r is GetHitAction);
                        ActionTargetInfo target = new ActionTargetInfo();
                        target.self = targetObj;

                        // Base damage scales attack by the ability percent: attack 50 at 120
                        // percent gives 60.
                        int damage = (int) Math.Round((selfController.Character.totalAttr.atkDamage * percentAtkDamage) / 100f);

                        if (selfController.IsEnrage)
                        {
                            // Enrage adds damage in proportion to missing HP. With 1000 max HP and
                            // 600 current, 40 percent is lost. If percentHPLost is 10 and
                            // percentDamageIncrease is 5, then 40/10*5/100*60 adds 12, so 60
                            // becomes 72.
                            float percentHpLost = (float) (selfController.Character.totalAttr.maxHP - selfController.Character.currentHP) / (float) selfController.Character.totalAttr.maxHP * 100;
                            damage += (int)Math.Round((percentHpLost / selfController.percentHPLost) * selfController.percentDamageIncrease / 100f * (float)damage);
                        }
 
                        if (selfController.IsLivingShadow)
                        {
                            // Living shadow and divided-we-stand each rescale the running total by
                            // a percent, applied after enrage.
                            damage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * (float) damage);
                        }
            
                        if (selfController.IsDividedWeStand)
                        {
                            damage = (int) Math.Round(selfController.percentDividedWeStand / 100f * (float) damage);
                        }

                        HitInfo hitInfo = new HitInfo {damage = damage};
                        GameController.ExecuteActions(action, target, hitInfo);
                    
                        if (performSoundClip != null)
                        {
                            SfxController.Sound.PlayOneShotReplay(performSoundClip);
                        }

                        GameObject Hit = ADPoolManager.instance.GetPooledObject("Sword hit");
                        Hit.transform.position = targetObj.transform.position + new Vector3(0, 1f, 0);
                        Hit.SetActive(true);
                        ADPoolManager.instance.InactiveAfterFunc(Hit, 1f);

                        GameObject splash = ADPoolManager.instance.GetPooledObject("Sword splash");
                        splash.transform.position = targetObj.transform.position + new Vector3(0, 0.2f, 0);
                        splash.SetActive(true);
                        splash.transform.rotation = actTargetInfo.self.transform.rotation;
                        ADPoolManager.instance.InactiveAfterFunc(splash, 1f);
                    }
                    
                    triggerTakeDamage = false;
                }
            }

            // Arrival within 0.1 units ends the dash: a shadow may be spawned, the counter
            // advances and the next end point is computed.
            if (Vector3.Distance(actTargetInfo.self.transform.position, posEndDash) < 0.1f)
            {
                if (currentAtkIndx < numAtk - 1)
                {
                    StartCoroutine(CreateShadow());
                }

                currentAtkIndx++;
                triggerTakeDamage = true;

                // The next target is the recorded position nearest to the previous target's
                // position, excluding that position itself.
                int index = FindTargetNearest(posTarget, listPosTarget);
                CalculatePosDash(targetObjsTemp[index], listPosTarget[index]);

                // After the last dash all shadows are scheduled for destruction, dashing stops and
                // the base Stop ends the skill.
                if (currentAtkIndx == numAtk)
                {
                    for (int i = 0; i < listShadow.Count; i++)
                    {
                        if (listShadow[i] != null)
                        {
                            StartCoroutine(DelaySpawnFx(timeDestroyShadow - 0.2f, listShadow[i].transform.position));
                        }

                        Destroy(listShadow[i], timeDestroyShadow);
                    }

                    IsDash = false;

                    Stop();
                }
            }
        }
        
        base.Update();
    }

    IEnumerator DelaySpawnFx(float time, Vector3 pos)
    {
        yield return new WaitForSeconds(time);
        
        GameObject fxCast = ADPoolManager.instance.GetPooledObject("Alpha strike smoke");
        fxCast.transform.position = pos + new Vector3(0f, 0.5f, 0f);
        fxCast.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fxCast, 1f);
    }

    /// <summary>
    /// Aims the dash from an offset 1.5 units to the caster's right (player) or left (others), so
    /// successive dashes angle past targets. Y is zeroed after normalizing, so the horizontal
    /// length can be below 1. The end point lies posBack units beyond the target, 1.3 by default.
    /// </summary>
    void CalculatePosDash(GameObject target, Vector3 _posTarget)
    {
        targetObj = target;
        posTarget = _posTarget;
        Vector3 right = Vector3.zero;
        if (actTargetInfo.self.tag.Equals("Player"))
        {
            right = actTargetInfo.self.transform.right;
        }
        else
        {
            right = -actTargetInfo.self.transform.right;
        }
        
        dir = (_posTarget - right * 1.5f - actTargetInfo.self.transform.position).normalized;
        dir.y = 0;
        posEndDash = _posTarget + (dir * posBack);
    }

    /// <summary>
    /// Recursively gives shadowMaterial to non-particle renderers, descending only into children
    /// that lack such a renderer.
    /// </summary>
    void Loop(Transform tran)
    {
        foreach (Transform child in tran)
        {
            if (child.GetComponent<Renderer>() != null && child.GetComponent<ParticleSystem>() == null)
            {
                child.GetComponent<Renderer>().material = shadowMaterial;
            }
            else
            {
                Loop(child);
            }
        }
    }

    /// <summary>
    /// Spawns a clone at the dash end point that cannot attack, move, use skills or be targeted,
    /// then plays its ability animation.
    /// </summary>
    private IEnumerator CreateShadow()
    {
        //VFX
        GameObject fxCast = ADPoolManager.instance.GetPooledObject("Alpha strike smoke");
        fxCast.transform.position = posEndDash + new Vector3(0f, 0.5f, 0f);
        fxCast.SetActive(true);
        ADPoolManager.instance.InactiveAfterFunc(fxCast, 1f);

        GameObject go;

        if (actTargetInfo.self.tag.Equals("Player"))
        {
            go = Instantiate(playerClone);
        }
        else
        {
            go = Instantiate(enemyClone);
        }

        BaseController goController = go.GetComponent<BaseController>();

        go.transform.position = posEndDash;
        goController.allowNormalAttack = false;
        goController.allowUseSkill = false;
        goController.canMove = false;
        goController.Character.canBeTargeted = false;
        goController.IsAlphaStrike = true;

        goController.Navigation.agent.enabled = false;
        goController.Navigation.agent.enabled = true;

        // When the clone prefab's character differs from the caster's, the caster's own model is
        // loaded and swapped in so the shadow matches its look.
        if (goController.Character.characterId != selfController.Character.characterId)
        {
            GameObject prefabDefault = SGResourceManager.LoadCharacterPrefabByID(selfController.Character.characterId);
            prefabDefault.transform.SetParent(go.transform);
            goController.Character.ChangeCharacterModel(prefabDefault.GetComponent<CharacterTransform>());
        }

        goController.Character.weaponType = selfController.Character.weaponType;
        goController.Character.InitWeapon(selfController.Character.weaponEquippedId, 1, 1, 0);

        GameObject character = goController.AniCtrl.animator.gameObject;

        // Top-level children whose names contain Motion, Pelvis, Root or Rig are skipped; the rest
        // get the shadow material directly or through Loop.
        foreach (Transform child in character.transform)
        {
            if (!child.name.Contains("Motion") && !child.name.Contains("Pelvis") && !child.name.Contains("Root") && !child.name.Contains("Rig"))
            {
                if (child.GetComponent<Renderer>() != null)
                {
                    child.GetComponent<Renderer>().material = shadowMaterial;
                }
                else
                {
                    Loop(child);
                }
            }
        }

        go.SetActive(true);

        goController.AniCtrl.isStopUpdateAnim = true;
        goController.AniCtrl.animator.SetTrigger("AbilityTrigger");
        goController.AniCtrl.animator.SetInteger("Ability", 280);

        listShadow.Add(go);

        // The clone's attached weapons are recolored only after this short wait rather than right
        // after InitWeapon.
        yield return new WaitForSeconds(0.01f);

        for (int i = 0; i < goController.Character.listWeaponAttached.Count; i++)
        {
            GameObject child = goController.Character.listWeaponAttached[i];
            if (child.GetComponent<Renderer>() != null)
            {
                child.GetComponent<Renderer>().material = shadowMaterial;
            }
        }
    }

    /// <summary>
    /// Toggles every attached weapon of the caster, but only when a current weapon is equipped.
    /// </summary>
    void ShowWeapon(bool show)
    {
        if (selfController.Character.currWeapon != null)
        {
            for (int i = 0; i < selfController.Character.listWeaponAttached.Count; i++)
            {
                selfController.Character.listWeaponAttached[i].SetActive(show);
            }
        }
    }
    
    /// <summary>
    /// True enables the nav agent and makes the box collider a trigger with gravity off; false
    /// reverses all three.
    /// </summary>
    void SetNavigation(bool navi)
    {
        selfController.GetComponent<BoxCollider>().isTrigger = navi;
        selfController.Navigation.agent.enabled = navi;
        selfController.GetComponent<Rigidbody>().useGravity = !navi;
    }

    /// <summary>
    /// Example with recorded positions A(0,0,0), B(3,0,0), C(1,0,0) and current A: A is excluded, C
    /// is nearer at distance 1, so the index of C, 2, is returned. If every entry equals the
    /// current position, a random entry is taken; a single entry yields 0.
    /// </summary>
    int FindTargetNearest(Vector3 currentTarget, List<Vector3> listTarget)
    {
        int index = 0;
        Vector3 temp = listTarget[0];

        if (listTarget.Count > 1)
        {
            List<Vector3> listTemp = new List<Vector3>();
            
            for (int i = 0; i < listTarget.Count; i++)
            {
                if (listTarget[i] != currentTarget)
                {
                    listTemp.Add(listTarget[i]);
                }
            }

            int area = 0;
            if (listTemp.Count >= 1)
            {
                float distance = Vector3.Distance(currentTarget, listTemp[0]);
                for (int i = 1; i < listTemp.Count; i++)
                {
                    if (Vector3.Distance(currentTarget, listTemp[i]) < distance)
                    {
                        area = i;
                        distance = Vector3.Distance(currentTarget, listTemp[i]);
                    }
                }

                temp = listTemp[area];
            }
            else
            {
                temp = listTarget[Random.Range(0, listTarget.Count)];
            }
        }

        // Maps the chosen position back to an index in the listPosTarget field, not in the passed
        // list; when positions repeat, the last match wins.
        for (int i = 0; i < listPosTarget.Count; i++)
        {
            if (listPosTarget[i] == temp)
            {
                index = i;
            }
        }

        return index;
    }  
}
