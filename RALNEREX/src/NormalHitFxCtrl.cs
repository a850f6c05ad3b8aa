/*
 * Shows weapon hit effects for one character. The splash effect lives on the character and is
 * moved to one of several preset anchors, while pooled impact and blood effects are spawned at the
 * character that was hit. ExcuteFxSplash picks the splash object for the current weapon, scales
 * its particle speed by attack speed, and starts Delay. One frame later, Delay copies the chosen
 * anchor's local pose onto the splash and shows it through DisableEffect. ExcuteFx takes effects
 * from ADPoolManager by name and places them at the target, and every effect here is scheduled to
 * last 0.3 seconds.
 */
using System.Collections;
using UnityEngine;

public class NormalHitFxCtrl : MonoBehaviour
{
    /// <summary>
    /// Supplies the weapon type, attack speed and form flags. Awake fetches it from the same
    /// GameObject, so that object must carry a BaseController.
    /// </summary>
    private BaseController baseController;
    [Header("-----------2Hand-Sword-----------")]
    public GameObject twoHandSwordFxSplash;
    /// <summary>
    /// Cached in Awake from the splash object's hierarchy so that ExcuteFxSplash can set its speed
    /// without searching on every hit.
    /// </summary>
    private ParticleSystem twoHandSwordParticle;
    /// <summary>
    /// Anchor poses for the sword splash. The digit in each name is the index ExcuteFxSplash must
    /// receive to use it, and swordcrit is used for index -1.
    /// </summary>
    public Transform sword1;
    public Transform sword4;
    public Transform sword6;
    public Transform swordcrit;
    [Header("-----------Axe-----------")]
    public GameObject axeFxSplash;
    private ParticleSystem axeParticle;
    /// <summary>
    /// Anchor poses for the axe splash, chosen by indices 2 to 5; axecrit is used for index -1.
    /// </summary>
    public Transform axe2;
    public Transform axe3;
    public Transform axe4;
    public Transform axe5;
    public Transform axecrit;

    /// <summary>
    /// Held in fields rather than locals so that Delay, which runs a frame later, reads the splash
    /// chosen by ExcuteFxSplash. A second call in the same frame replaces it before the first Delay
    /// runs.
    /// </summary>
    GameObject hitFx;
    GameObject splashFx;

    private void Awake()
    {
        // Both splash objects must be assigned and contain a ParticleSystem; otherwise this and
        // later calls fail on null.
        twoHandSwordParticle = twoHandSwordFxSplash.GetComponentInChildren<ParticleSystem>();
        axeParticle = axeFxSplash.GetComponentInChildren<ParticleSystem>();
        baseController = GetComponent<BaseController>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// index - 1 góc kênh, index = -1 => crit
    /// </summary>
    public void ExcuteFxSplash(int indx)
    {
        // Reset on each call, so a weapon other than sword or axe leaves it null. Delay then
        // matches no case for that weapon and touches nothing.
        splashFx = null;

        // No splash is shown while the character is transformed or in true form.
        if (!baseController.IsTransformer && !baseController.IsTrueForm)
        {
            switch (baseController.Character.weaponType)
            {
                case WeaponType.TwoHandSword:
                    // MainModule is a struct that forwards to the particle system, so setting
                    // simulationSpeed on this local copy changes the live effect. For example, an
                    // atkSpeed of 1.5 plays the splash 1.5 times as fast.
                    var new_twoHandSwordParticleMain = twoHandSwordParticle.main;
                    new_twoHandSwordParticleMain.simulationSpeed = baseController.Character.totalAttr.atkSpeed;
                    splashFx = twoHandSwordFxSplash;
                    break;
                case WeaponType.Axe:
                    var new_axeParticleMain = axeParticle.main;
                    new_axeParticleMain.simulationSpeed = baseController.Character.totalAttr.atkSpeed;
                    splashFx = axeFxSplash;
                    break;
            }
            // Positioning and activation happen one frame later inside the coroutine, not in this
            // call.
            StartCoroutine(Delay(indx));
        }
    }

    IEnumerator Delay(int indx)
    {
        yield return null;

        // An index of -1 selects the crit anchor. Any other index must match an anchor for the
        // current weapon: the sword takes 1, 4 or 6 and the axe takes 2, 3, 4 or 5. Other values
        // show nothing.
        if(indx != -1)
        {
            switch (baseController.Character.weaponType)
            {
                case WeaponType.TwoHandSword:
                    switch (indx)
                    {
                        case 1:
                            // Only local position and rotation are copied, so the splash matches
                            // the anchor only when both share the same parent space.
                            splashFx.transform.localPosition = sword1.transform.localPosition;
                            splashFx.transform.localRotation = sword1.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                        case 4:
                            splashFx.transform.localPosition = sword4.transform.localPosition;
                            splashFx.transform.localRotation = sword4.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                        case 6:
                            splashFx.transform.localPosition = sword6.transform.localPosition;
                            splashFx.transform.localRotation = sword6.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                    }
                    break;
                case WeaponType.Axe:
                    switch (indx)
                    {
                        case 2:
                            splashFx.transform.localPosition = axe2.transform.localPosition;
                            splashFx.transform.localRotation = axe2.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                        case 3:
                            splashFx.transform.localPosition = axe3.transform.localPosition;
                            splashFx.transform.localRotation = axe3.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                        case 4:
                            splashFx.transform.localPosition = axe4.transform.localPosition;
                            splashFx.transform.localRotation = axe4.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                        case 5:
                            splashFx.transform.localPosition = axe5.transform.localPosition;
                            splashFx.transform.localRotation = axe5.transform.localRotation;
                            StartCoroutine(DisableEffect(splashFx, 0.3f));
                            break;
                    }
                    break;
            }
        }
        else
        {
            switch (baseController.Character.weaponType)
            {
                case WeaponType.TwoHandSword:
                    splashFx.transform.localPosition = swordcrit.transform.localPosition;
                    splashFx.transform.localRotation = swordcrit.transform.localRotation;
                    StartCoroutine(DisableEffect(splashFx, 0.3f));
                    break;
                case WeaponType.Axe:
                    splashFx.transform.localPosition = axecrit.transform.localPosition;
                    splashFx.transform.localRotation = axecrit.transform.localRotation;
                    StartCoroutine(DisableEffect(splashFx, 0.3f));
                    break;
            }
        }
    }

    public void ExcuteFx(WeaponType type, ActionTargetInfo actTargetInfo)
    {
        // The hit character's controller. It decides whether the character is deflecting and
        // whether a model with a stomach transform exists.
        BaseController theHit = actTargetInfo.self.GetComponent<BaseController>();

        hitFx = null;

        // Pool keys are exact names. Any weapon other than sword or axe falls back to the fist
        // effect.
        switch (type)
        {
            case WeaponType.TwoHandSword:                
                hitFx = ADPoolManager.instance.GetPooledObject("Normal hit sword");
                break;
            case WeaponType.Axe:
                hitFx = ADPoolManager.instance.GetPooledObject("Normal hit axe");
                break;
            case WeaponType.Fist:
                hitFx = ADPoolManager.instance.GetPooledObject("Normal hit fist");
                break;
            default:
                hitFx = ADPoolManager.instance.GetPooledObject("Normal hit fist");
                break;
        }

        // The impact effect is skipped when the pool returns nothing or the target is deflecting,
        // but the blood effect below is still spawned.
        if(hitFx != null && !theHit.IsDeflect)
        {
            // Uses the model's stomach transform when a model exists and falls back to the
            // target's root position otherwise.
            if (theHit.Character.Model != null)
            {
                hitFx.transform.position = theHit.Character.Model.stomachTrans.position;
            }
            else
            {
                hitFx.transform.position = actTargetInfo.self.transform.position;
            }
            
             // Both effects take their rotation from selfTargetedBy, not from the hit target.
             hitFx.transform.rotation = actTargetInfo.selfTargetedBy.transform.rotation;
            StartCoroutine(DisableEffect(hitFx, 0.3f));
        }

        //hit fx blood
        GameObject hitFxBlood = ADPoolManager.instance.GetPooledObject("Normal hit blood");

        if(theHit.Character.Model != null)
        {
            hitFxBlood.transform.position = theHit.Character.Model.stomachTrans.position;
        }
        else
        {
            hitFxBlood.transform.position = actTargetInfo.self.transform.position;
        }
        hitFxBlood.transform.rotation = actTargetInfo.selfTargetedBy.transform.rotation;
        // The blood effect's timeout is handed to the pool manager instead of DisableEffect.
        ADPoolManager.instance.InactiveAfterFunc(hitFxBlood, 0.3f);
    }

    /// <summary>
    /// Activates the object, waits the given seconds of scaled game time, then deactivates it.
    /// </summary>
    IEnumerator DisableEffect(GameObject obj, float time)
    {
        obj.SetActive(true);
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }
}
