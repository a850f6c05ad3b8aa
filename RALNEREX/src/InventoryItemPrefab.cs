/*
 * Shows one inventory item as a clickable cell. SetItemData copies an InventoryItemData's icon,
 * stars, rarity background and frame, level and enhancement suffix onto the UI. A tap hands the
 * stored data to the info popup and makes it the equipment screen's selected item. Init must run
 * first, because it is what wires the tap.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InventoryItemPrefab : MonoBehaviour
{
    public EquipmentUI equipmentUI;

    Vector3 startPosition;
    public GameObject ImageDragHandeler;
    public GameObject Go_Equiped;
    Button Btn_Item;

    public InventoryItemData Data;
    public Image ImgIcon;
    public Image ListStar;
    public Image Img_Background;
    public Image Img_boder;
    public Text Txt_Level;
    public Text Txt_LevelEnhance;

    public PopupInfoItem popupInfoItem;

    public void Init()
    {
        // Finds the Button on this object and attaches OnClickItem; without this call, taps on the
        // cell do nothing.
        Btn_Item = GetComponent<Button>();
        Btn_Item.onClick.AddListener(OnClickItem);
    }

    public void SetItemData(InventoryItemData data, int index = 0)
    {
        Data = data;
        CheckEquiped(data.itemDetail.IsEquip);
        if (data.itemDetail.Icon != null)
        {
            ImgIcon.sprite = data.itemDetail.Icon;
        }
        // Stars fill the image out of five, so Star 3 gives a fillAmount of 0.6.
        ListStar.fillAmount = data.itemDetail.Star / 5f;
        Sprite rareBG = SGResourceManager.GetRarityBackground(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        // When a rarity lookup returns null, the sprite already on the image stays.
        if (rareBG != null)
        {
            Img_Background.sprite = rareBG;
        }
        Sprite rarityFrame = SGResourceManager.GetRarityFrames(ADSharedUtils.GetRarityName(data.itemDetail.Rarity));
        if (rarityFrame != null)
        {
            Img_boder.sprite = rarityFrame;
        }
        Txt_Level.text = string.Format("{0} {1}", ScriptLocalization.UI_LEVEL, data.itemDetail.Level);
        if (Txt_LevelEnhance != null)
        {
            // A BonusAttrLevel of 1 counts as no bonus, so 3 shows "+2" and 1 or less shows
            // nothing.
            Txt_LevelEnhance.text = data.itemDetail.BonusAttrLevel > 1 ? string.Format("+{0}", data.itemDetail.BonusAttrLevel - 1) : string.Empty;
        }
    }

    public void CheckEquiped(bool isEquip)
    {
        if (isEquip)
        {
            Go_Equiped.SetActive(true);
        }
        else
        {
            Go_Equiped.SetActive(false);
        }
    }

    public void OnClickItem()
    {
        SfxController.Sound.MenuBtnTap();
        // Before SetItemData runs, Data is null and a tap only plays the sound.
        if (Data != null)
        {
            popupInfoItem.SetDataInfo(Data);
            equipmentUI.ItemSelected = Data;
        }
    }
}
public class InventoryItemData
{
    public ItemDetail itemDetail;
    public string instanceId;

    public InventoryItemData()
    {
        itemDetail = new ItemDetail();
    }
}
