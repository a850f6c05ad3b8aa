/*
 * Shows one equipment slot of a given EquipmentType, either filled or empty. SetDataSlot stores an
 * item and shows its icon, level, stars, enhancement suffix and rarity frame. ClearData restores
 * the default icon and frame. Tapping a filled slot opens the info popup and selects the item on
 * the equipment screen. Tapping an empty slot fires the value-changed handler of one of the
 * screen's toggles.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventorySlotEquipItem : MonoBehaviour
{
    Transform startParent;
    public GameObject ImageDragHandeler;
    public EquipmentUI equipmentUI;
    public PopupInfoItem popupInfoItem;
    public EquipmentType Type;
    public GameObject imgLock;
    public Image Img_IconDefault;
    public Image img_IconEquipped;
    public Image ListStar;
    public Image img_Frame;
    public Image img_frame_default;
    public Text Txt_LevelEnhance;

    public Text Txt_Level;
    public Button Btn_SlotItem;

    public InventoryItemData ItemSelected;

    public bool UnEquipSure;

    public void SetDataSlot(InventoryItemData data)
    {
        ItemSelected = data;
        img_IconEquipped.sprite = data.itemDetail.Icon;
        img_IconEquipped.gameObject.SetActive(true);
        Img_IconDefault.gameObject.SetActive(false);
        if (Txt_Level != null)
        {
            // This label uses a fixed "Lv." prefix, while the inventory cell uses a localized
            // string.
            Txt_Level.text = string.Format("{0} {1}", "Lv.", data.itemDetail.Level);
        }

        if (ListStar != null)
        {
            ListStar.fillAmount = data.itemDetail.Star / 5f;
        }

        if (Txt_LevelEnhance != null)
        {
            Txt_LevelEnhance.text = data.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}", data.itemDetail.BonusAttrLevel - 1) : string.Empty;
        }
        
        // The frame is looked up by the name of the AbilityRarity enum member that matches the
        // numeric rarity.
        string rarity = ((AbilityRarity) data.itemDetail.Rarity).ToString();
        Sprite itemFrame = SGResourceManager.GetFramesItemByRarity(rarity);

        bool hasFrame = itemFrame != null && img_Frame != null;
        if (hasFrame)
        {
            img_Frame.sprite = itemFrame;
        }

        // When no rarity frame is found, the default frame image is enabled in its place.
        img_frame_default.enabled = !hasFrame;
        img_Frame.enabled = hasFrame;
    }

    public void ClearData()
    {
        // A null ItemSelected marks the slot as empty, which changes what a tap does.
        ItemSelected = null;
        img_IconEquipped.gameObject.SetActive(false);
        Img_IconDefault.gameObject.SetActive(true);
        if (Txt_Level != null)
        {
            Txt_Level.text = string.Empty;
        }

        img_frame_default.enabled = true;
        img_Frame.enabled = false;
        ListStar.fillAmount = 0f;
        Txt_LevelEnhance.text = string.Empty;
    }

    void Start()
    {
         
    }

    public void OnclickSlotItem()
    {
        SfxController.Sound.MenuBtnTap();
        if (ItemSelected != null)
        {
            popupInfoItem.SetDataInfo(ItemSelected);
            equipmentUI.ItemSelected = ItemSelected;
        }
        else
        {
            // An empty slot invokes the first toggle's handler for weapons and the second toggle's
            // handler for every other type.
            if (Type == EquipmentType.Weapon)
            {
                EquipmentUI.Instance.Tog_UI[0].onValueChanged.Invoke(true);
            }
            else
            {
                EquipmentUI.Instance.Tog_UI[1].onValueChanged.Invoke(true);
            }
        }
    }
}
