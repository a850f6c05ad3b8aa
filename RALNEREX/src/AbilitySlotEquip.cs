/*
 * Shows one equipped-ability slot in a menu. SetData fills it from an AbilityItemData with an
 * icon, background and level text, and UnEquip clears it back to the empty background. Clicking a
 * slot hands its item to the shared AbilityListSelect, records the slot as selected there and
 * opens that list. Slots reach each other only through the list's ListSLotEquip, so the selection
 * highlight is kept in step only for slots in that list.
 */
using UnityEngine;
using UnityEngine.UI;

public class AbilitySlotEquip : MonoBehaviour
{
    [SerializeField]
    public int indexSLot;
    public AbilityListSelect abilityListSelect;
    public Image Icon_Ability;
    public GameObject Go_Lock;
    public GameObject BG;
    public AbilityItemData ItemData;
    public Text Txt_lv;

    public Image Img_Seleced;
    public Image Img_BG_Icon;

    public void OnClickSlot()
    {
        SfxController.Sound.MenuBtnTap();
        if (ItemData != null)
        {
            abilityListSelect.AbilityItem(ItemData);
        }

        // Find returns the first slot with a matching indexSLot, so if two slots share an index,
        // the earlier one in the list is recorded as selected.
        abilityListSelect.AbilitySlotSelected = abilityListSelect.ListSLotEquip.Find(r => r.indexSLot == indexSLot);
        abilityListSelect.gameObject.SetActive(true);
        // Only the clicked slot keeps its highlight, and every other listed slot's highlight is
        // hidden.
        for (int i = 0; i < abilityListSelect.ListSLotEquip.Count; i++)
        {
            if (abilityListSelect.ListSLotEquip[i] == this)
            {
                abilityListSelect.ListSLotEquip[i].Img_Seleced.gameObject.SetActive(true);
            }
            else
            {
                abilityListSelect.ListSLotEquip[i].Img_Seleced.gameObject.SetActive(false);
            }
        }
    }

    public void UnEquip()
    {
        Icon_Ability.gameObject.SetActive(false);
        BG.SetActive(true);
        ItemData = null;
        if (Txt_lv != null) Txt_lv.text = string.Empty;
        Img_Seleced.gameObject.SetActive(false);
    }

    public void SetData(AbilityItemData data)
    {
        ItemData = data;
        if (Icon_Ability != null && !Icon_Ability.gameObject.activeInHierarchy)
        {
            Icon_Ability.gameObject.SetActive(true);

        }
        // data is dereferenced here, so SetData needs a non-null item. An icon lookup that returns
        // null falls back to the common card-back sprite.
        Sprite abilityIcon = SGResourceManager.GetAbilityIcon(data.ItemSkill.iconName);

        if (abilityIcon == null)
        {
            abilityIcon = SGResourceManager.GetCommonIcon("sp_back_card");
        }

        Icon_Ability.sprite = abilityIcon;


        if(Img_BG_Icon != null)
        {
            Img_BG_Icon.sprite = SGResourceManager.GetBGAbilityIcon(data.ItemSkill.passiveSkill);

        }
        if (ItemData != null)
        {
            BG.SetActive(false);
        }
        else
        {
            BG.SetActive(true);
        }

        if (AbilityUI.Instance != null && AbilityUI.Instance.isActiveAndEnabled)
        {
            AbilityUI.Instance.Btn_Equip.gameObject.SetActive(false);
        }
        if (Txt_lv != null)
        {
            // The label joins the localized level prefix and the level with a dot, so level 3 ends
            // in ".3".
            Txt_lv.text = string.Format("{0}.{1}", I2.Loc.ScriptLocalization.UI_LV, data.Level);
        }
    }
}
