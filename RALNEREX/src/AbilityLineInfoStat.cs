using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

#if AD_I2_LOC
using I2.Loc;
#endif

public class AbilityLineInfoStat : MonoBehaviour
{
    public Image Icon;
    public Image IconShowPopup;
    public Text Txt_Name;
    public Text Txt_Value;
    public Button Btn_SubStat;
    public GameObject PopupSubStat;
    public GameObject Go_FxFrame;

    public Dictionary<string, BaseStat> CurSubStat;
    public Dictionary<string, BaseStat> NextLevelSubStat;
    public AbilityItemData data;
    public bool isUpgrade;

    private AbilityLineInfoStat[] ListSubStat;

    void Start()
    {
        if (PopupSubStat != null)
        {
            ListSubStat = PopupSubStat.GetComponentsInChildren<AbilityLineInfoStat>();
        }
    }

    public void SetData(string id, string Name, string value, bool isUpgrade = false, bool subStat = false)
    {
        Txt_Name.text = I2.Loc.LocalizationManager.GetLocalizeWithInvKey(id);
        if (isUpgrade)
        {
            Txt_Value.DOText(string.Format("{0} {1}", value, ADUtils.GetUnitStat(id)), 2, true, ScrambleMode.Numerals);
            Txt_Value.color = Color.green;
            if (Go_FxFrame)
            {
                Go_FxFrame.SetActive(true);
            }
        }
        else
        {
            DOTween.Pause(Txt_Value);
            Txt_Value.text = string.Format("{0} {1}", value, ADUtils.GetUnitStat(id));
            Txt_Value.color = Color.white;

            if (Go_FxFrame)
            {
                Go_FxFrame.SetActive(false);
            }
        }

        if (Go_FxFrame && subStat)
        {
            Go_FxFrame.SetActive(true);
        }

        Icon.sprite = SGResourceManager.GetStatIcon(id);
        if (subStat)
        {
            if (IconShowPopup != null)
            {
                IconShowPopup.gameObject.SetActive(true);
            }
            Btn_SubStat.enabled = true;
        }
        else
        {
            if (IconShowPopup != null)
            {
                IconShowPopup.gameObject.SetActive(false);
            }
            Btn_SubStat.enabled = false;
        }
        if (PopupSubStat != null)
        {
            PopupSubStat.SetActive(false);
        }

        gameObject.SetActive(true);
    }

    public void OnClickOpenPopupSubStat()
    {
        SfxController.Sound.MenuBtnTap();

        if (PopupSubStat == null)
        {
            return;
        }

        PopupSubStat.SetActive(true);
        var panelRect = PopupSubStat.transform.parent.AsRectTransform();

        var corners = new Vector3[4];
        panelRect.GetWorldCorners(corners);
        Vector2 corner1 = RectTransformUtility.WorldToScreenPoint(null, corners[2]);
        var rect = panelRect.rect;

        Vector2 plus = RectTransformUtility.WorldToScreenPoint(null, IconShowPopup.transform.position);
        Vector2 pivotPlus = new Vector2(panelRect.rect.width * plus.x / corner1.x, panelRect.rect.height * plus.y / corner1.y);
        PopupSubStat.AsRectTransform().anchoredPosition = pivotPlus + Vector2.up * 20;

        for (var i = 0; i < ListSubStat.Length; i += 1)
        {
            ListSubStat[i].gameObject.SetActive(false);
        }

        int shownCount = 0;

        foreach (var item in CurSubStat)
        {
            if (item.Value.Value == -1)
            {
                if (data.ItemSkill.specification.ContainsKey(item.Key))
                {
                    ListSubStat[shownCount].SetData(item.Key, item.Value.Name, data.ItemSkill.specification[item.Key], false, false);
                    shownCount++;
                }
            }
            else
            {
                if (NextLevelSubStat != null && isUpgrade)
                {
                    ListSubStat[shownCount].SetData(item.Key, item.Value.Name, string.Format("{0}  + {1}", item.Value.Value, NextLevelSubStat[item.Key].Value - item.Value.Value), isUpgrade);
                }
                else
                {
                    ListSubStat[shownCount].SetData(item.Key, item.Value.Name, item.Value.Value.ToString(), false);
                }

                shownCount++;
            }
        }

    }
}
