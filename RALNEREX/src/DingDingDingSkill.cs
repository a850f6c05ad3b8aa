/*
 * Two parts that share one feature. DingDingDingCard shows its multicast text, turns to face the
 * main camera each frame and hides itself after 2 s. DingDingDingSkill reads the x2, x3 and x4
 * values for its level at cast and, on perform, copies them with the IsDingDingDing flag and the
 * casting effect to the caster's controller. Other skills read that flag and call
 * DingDingDingCaculate to repeat their actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DingDingDingCard : MonoBehaviour
{
    public Text text;
    public string multicast = string.Empty;
    /// <summary>
    /// Each enable starts a new 2 s display.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(Delay());
    }
    private void Update()
    {
        // Faces the camera every frame so the text stays readable.
        transform.LookAt(GameController.MainCam.transform);
    }
    IEnumerator Delay()
    {
        text.text = multicast;
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}


public class DingDingDingSkill : BaseSkill
{
    BaseController controller;

    /// <summary>
    /// Defaults that are replaced by the config keys "x2", "x3" and "x4" at cast.
    /// </summary>
    public float x2 = 20f;
    public float x3 = 10f;
    public float x4 = 5f;

    public override void LoadStatDefault()
    {
        base.LoadStatDefault();
    }
    protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

        ConfigAbilityStatsRecord data = SGConfigManager.configAbilityStats.GetConfigByid(this.id);
        var datalevel = data.GetDicStatByLevel(this.level);
        var stateX2 = datalevel["x2"];
        var stateX3 = datalevel["x3"];
        var stateX4 = datalevel["x4"];

        x2 = stateX2.Value;
        x3 = stateX3.Value;
        x4 = stateX4.Value;
    }

    protected override void OnPerformSkill()
    {
        base.OnPerformSkill();
        controller = actTargetInfo.self.GetComponent<BaseController>();

        // Stays set on the controller until code outside this class clears it; this skill's
        // interrupt does nothing.
        controller.IsDingDingDing = true;
        controller.x2DingDingDing = x2;
        controller.x3DingDingDing = x3;
        controller.x4DingDingDing = x4;


        controller.dingDingDingFx = skillEffect.onCastingFx;

    }

    protected override void OnBeInterrupted()
    {
    }
}
