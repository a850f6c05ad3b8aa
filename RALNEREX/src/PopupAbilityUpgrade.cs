/*
 * Shows a chosen ability's icon and level. Awake publishes the instance statically so other code
 * can call SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAbilityUpgrade : UIDialog
{
    public static PopupAbilityUpgrade Instance;
    AbilityItemData AbilitiSeleted;
    public RawImage Icon;
    public Text Txt_Level;

    public void Awake()
    {
        Instance = this.GetComponent<PopupAbilityUpgrade>();
    }
    /// <summary>
    /// The data argument and its ItemSkill must be non-null, since both are dereferenced.
    /// </summary>
    public void SetData(AbilityItemData data)
    {
        AbilitiSeleted = data;
        Icon.texture = data.ItemSkill.GetIcon;
        Txt_Level.text = data.Level.ToString();
    }

    public void OnClickUpgradeAbility()
    {
        SfxController.Sound.MenuBtnTap();

    }
}
