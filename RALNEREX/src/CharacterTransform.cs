/*
 * Tracks a character model's attachment bones, rim-shaded materials and a few special renderers,
 * and drives visual feedback on them. Awake fills in a missing animator controller, then walks the
 * hierarchy once to collect each material using the rim shader and caches the first one's rim and
 * smoothness values as defaults. GetHit and SetPetrify then change those collected materials and
 * use the cached defaults to restore them. SetBigdaddyColor tints two assigned renderers by
 * health. SwitchItemModelsToNewHolder moves equipped items from this model's bone slots onto
 * another model's matching slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharacterTransform : MonoBehaviour
{
    public Vector3 positionIfNotReset;
    public bool resetPostion = true;
    public int id;

    public bool specialCharacter;

    public int fighterId;

    public Transform rightHandTrans;
    public Transform leftHandTrans;
    public Transform headTrans;
    public Transform leftLegTrans;
    public Transform rightLegTrans;
    public Transform neckTrans;
    public Transform stomachTrans;

    /// <summary>
    /// Property ids are looked up once here so later SetColor and SetFloat calls skip the string
    /// lookup.
    /// </summary>
    private int tintColor = Shader.PropertyToID("_TintColor");

    [Header("Get hit")]
    private List<Material> listGetHit = new List<Material>();
    int rimColor = Shader.PropertyToID("_RimColor");
    int rimPower = Shader.PropertyToID("_RimPower");
    int rimScale = Shader.PropertyToID("_RimScale");
    int extraLayerWeight = Shader.PropertyToID("_ExtraLayerWeight");
    int smoothness = Shader.PropertyToID("_Glossiness");
    int extraLayerAlbedo = Shader.PropertyToID("_ExtraLayerAlbedo");
    /// <summary>
    /// These defaults come from the first collected material only and are written back to every
    /// collected material when an effect ends.
    /// </summary>
    private Color defaultRimColor;
    private float defaultRimPower;
    private float defaultRimScale;
    private float defaultSmoothness;

    public List<Transform> wep_Fist_L;
    public List<Transform> wep_Fist_R;
    public List<Transform> wep_2HandSword;
    public List<Transform> wep_Crossbow;
    public List<Transform> wep_Rifle;
    public List<Transform> wep_Axe;
    public List<Transform> wep_Staff;

    [Header("Big daddy")]
    public Renderer bigDaddyBody;
    public Renderer bigDaddyColar;

    [Header("Sig")]
    public Transform handMachineLeft;
    public Transform handMachineRight;

    protected virtual void Awake()
    {
        var charAnim = GetComponent<Animator>();
        // Only a model without its own controller gets the shared character controller, and the
        // Fighter parameter is set only in that case.
        if (charAnim != null && charAnim.runtimeAnimatorController == null)
        {
            charAnim.runtimeAnimatorController = ManualSingletonMono<SGResourceManager>.Instance.characterAnim;
            charAnim.SetInteger("Fighter", fighterId);
        }

        foreach (Transform trans in transform)
        {
            // Only direct children whose names contain none of these four words are searched;
            // deeper levels reached through Loop are not filtered by name.
            if (!trans.name.Contains("Motion") && !trans.name.Contains("Pelvis") && !trans.name.Contains("Root") && !trans.name.Contains("Rig"))
            {
                if (trans.GetComponent<Renderer>() != null)
                {
                    // Renderer.materials returns per-renderer material instances, so the rim
                    // changes later made through listGetHit affect only this character.
                    for (int i = 0; i < trans.GetComponent<Renderer>().materials.Length; i++)
                    {
                        if (trans.GetComponent<Renderer>().materials[i].shader.name.Equals("Ralnerex/LWRP/Character With Rim"))
                        {
                            listGetHit.Add(trans.GetComponent<Renderer>().materials[i]);
                        }
                    }
                }
                else
                {
                    Loop(trans);
                }
            }
        }
        // With no rim materials found the defaults keep their zero values, and the effect methods
        // loop over an empty list and change nothing.
        if (listGetHit.Count > 0)
        {
            defaultRimColor = listGetHit[0].GetColor(rimColor);
            defaultRimPower = listGetHit[0].GetFloat(rimPower);
            defaultRimScale = listGetHit[0].GetFloat(rimScale);
            defaultSmoothness = listGetHit[0].GetFloat(smoothness);
        }
    }

    /// <summary>
    /// Recurses only into children that have no Renderer, so objects nested under a renderer are
    /// never checked.
    /// </summary>
    void Loop(Transform tran)
    {
        foreach (Transform trans in tran)
        {
            if (trans.GetComponent<Renderer>() != null)
            {
                for (int i = 0; i < trans.GetComponent<Renderer>().materials.Length; i++)
                {
                    if (trans.GetComponent<Renderer>().materials[i].shader.name.Equals("Ralnerex/LWRP/Character With Rim"))
                    {
                        listGetHit.Add(trans.GetComponent<Renderer>().materials[i]);
                    }
                }
            }
            else
            {
                Loop(trans);
            }
        }
    }

    public void GetHit()
    {
        if (listGetHit.Count > 0)
        {
            StartCoroutine(GetHitFade());
        }
    }

    /// <summary>
    /// Sets a red rim for 0.2 seconds, then restores the cached defaults; overlapping calls each
    /// restore on their own timer.
    /// </summary>
    System.Collections.IEnumerator GetHitFade()
    {
        for (int i = 0; i < listGetHit.Count; i++)
        {
            listGetHit[i].SetColor(rimColor, Color.red);
            listGetHit[i].SetFloat(rimPower, 1);
            listGetHit[i].SetFloat(rimScale, 3);
        }
        yield return new WaitForSeconds(.2f);
        for (int i = 0; i < listGetHit.Count; i++)
        {
            listGetHit[i].SetColor(rimColor, defaultRimColor);
            listGetHit[i].SetFloat(rimPower, defaultRimPower);
            listGetHit[i].SetFloat(rimScale, defaultRimScale);
        }
    }

    public void SetBigdaddyColor(int currentHP, int totalHP)
    {
        // In the scene named scene_ui the tint is left unchanged.
        if (SceneManager.GetActiveScene().name.Equals("scene_ui"))
            return;

        // Thresholds are fractions of totalHP: with totalHP 100, currentHP 25 or less picks the
        // first colour, 26 to 50 the second, and above 50 the third.
        if (currentHP <= 0.25f * totalHP)
        {
            Color colorRed;

            ColorUtility.TryParseHtmlString("#93080E", out colorRed);
            bigDaddyBody.material.SetColor(tintColor, colorRed);
            bigDaddyColar.material.SetColor(tintColor, colorRed);
        }
        else if (currentHP <= 0.5f * totalHP)
        {
            Color colorOrange;

            ColorUtility.TryParseHtmlString("#B26B00", out colorOrange);
            bigDaddyBody.material.SetColor(tintColor, colorOrange);
            bigDaddyColar.material.SetColor(tintColor, colorOrange);
        }
        else if (currentHP > 0.5f * totalHP)
        {
            Color colorYellow;

            ColorUtility.TryParseHtmlString("#699A00", out colorYellow);
            bigDaddyBody.material.SetColor(tintColor, colorYellow);
            bigDaddyColar.material.SetColor(tintColor, colorYellow);
        }
    }

    public void SetPetrify(bool isPetrify, Texture rock)
    {
        // Petrifying zeroes smoothness and fully weights the extra albedo layer with the given
        // texture; undoing restores the cached smoothness and sets the layer weight back to zero.
        if (isPetrify)
        {
            for (int i = 0; i < listGetHit.Count; i++)
            {
                listGetHit[i].SetFloat(smoothness, 0);
                listGetHit[i].SetFloat(extraLayerWeight, 1);
                listGetHit[i].SetTexture(extraLayerAlbedo, rock);
            }
        }
        else
        {
            for (int i = 0; i < listGetHit.Count; i++)
            {
                listGetHit[i].SetFloat(smoothness, defaultSmoothness);
                listGetHit[i].SetFloat(extraLayerWeight, 0);
                listGetHit[i].SetTexture(extraLayerAlbedo, rock);
            }
        }
    }

    /// <summary>
    /// Every slot on this model must be assigned, since each one is searched for an item.
    /// </summary>
    public void SwitchItemModelsToNewHolder(CharacterTransform newHolder)
    {
        //switch weapon, prop mesh to new character model if current character swap to a new one       
        SwitchTransformParent(rightHandTrans, newHolder.rightHandTrans);
        SwitchTransformParent(leftHandTrans, newHolder.leftHandTrans);
        SwitchTransformParent(headTrans, newHolder.headTrans);
        SwitchTransformParent(leftLegTrans, newHolder.leftLegTrans);
        SwitchTransformParent(rightLegTrans, newHolder.rightLegTrans);
        SwitchTransformParent(neckTrans, newHolder.neckTrans);
        SwitchTransformParent(stomachTrans, newHolder.stomachTrans);
    }

    protected void SwitchTransformParent(Transform _trans, Transform newHolderTrans)
    {
        // Only the first BaseItem found under the slot, inactive ones included, is moved; any
        // other items stay on the old model.
        var equipment = _trans.GetComponentInChildren<BaseItem>(true);
        if (equipment != null)
        {
            equipment.transform.SetParent(newHolderTrans);
            // Local position and rotation are zeroed under the new slot while local scale is kept.
            ResetLocalTransform(equipment.transform);
        }
    }

    protected void ResetLocalTransform(Transform _trans)
    {
        _trans.localPosition = Vector3.zero;
        _trans.localRotation = Quaternion.identity;
    }
}
