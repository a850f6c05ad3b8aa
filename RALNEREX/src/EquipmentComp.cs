/*
 * Shows an item slot's icon, rarity frame and level label for a weapon or equipment ID, or resets
 * it to a greyed default; the level label's visibility follows this component being enabled.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class EquipmentComp : MonoBehaviour
{
    public Image frame;
    public Sprite defaultFrame;
    public Image icon;
    public Sprite defaultIcon;
    public Text lbLevel;

    /// <summary>
    /// Label visibility is tied to enable state, so disabling the component hides the level even if
    /// the slot stays active.
    /// </summary>
    void OnEnable()
    {
        if (lbLevel != null)
        {
            lbLevel.gameObject.SetActive(true);
        }
    }

    void OnDisable()
    {
        if (lbLevel != null)
        {
            lbLevel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The item class is looked up from the ID. An unknown class, or an ID without a config, leaves
    /// the slot unchanged and does not activate it.
    /// </summary>
    public void LoadUIByItemId(int itemId, int level = 1, int rarity = 0)
    {
        var itemClass = ADSharedUtils.GetItemClassById(itemId.ToString());
        if (itemClass.Equals("Weapon"))
        {
            var weaponConfig = SGConfigManager.configWeapon.GetWeaponByID(itemId);
            if (weaponConfig != null)
            {
                icon.sprite = SGResourceManager.GetWeaponIcon(weaponConfig.icon);
                icon.color = Color.white;

                frame.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rarity));
                frame.color = Color.white;

                if (lbLevel != null)
                {
                    lbLevel.text = "Lv " + level;
                }

                // The slot is activated only after a config was found and applied.
                gameObject.SetActive(true);
            }
        }

        if (itemClass.Equals("Equipment"))
        {
            var equipConfig = SGConfigManager.configEquipment.GetEquipmentByID(itemId);
            if (equipConfig != null)
            {
                icon.sprite = SGResourceManager.GetEquipmentIcon(equipConfig.icon);
                icon.color = Color.white;

                frame.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rarity));
                frame.color = Color.white;

                if (lbLevel != null)
                {
                    lbLevel.text = "Lv " + level;
                }

                gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Does nothing unless a default icon is assigned, so a slot without one keeps its current
    /// look.
    /// </summary>
    public void SetDefault()
    {
        if (defaultIcon == null)
        {
            return;
        }
        icon.sprite = defaultIcon;
        Color defaultColor = Color.white;
        // If the hex colour fails to parse, `TryParseHtmlString` sets its output to its default,
        // so the tint falls back to that value, not white.
        ColorUtility.TryParseHtmlString("#4D4D4D", out defaultColor);
        icon.color = defaultColor;
        if (frame != null)
        {
            frame.color = defaultColor;
        }
        // The frame sprite is replaced only when a default frame is set; otherwise it keeps its
        // old sprite with the grey tint.
        if (defaultFrame != null)
        {
            frame.sprite = defaultFrame;
        }
        if (lbLevel != null)
        {
            lbLevel.text = string.Empty;
        }
    }
}
