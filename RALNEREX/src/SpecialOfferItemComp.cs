/*
 * Fills one special-offer reward tile in one of two layouts. LoadCommonComp uses the value panel:
 * a title, a value string and an optional item icon. The equipment, ability and character loaders
 * use the item panel instead. They first hide every child of panelItem. Then they either fill the
 * single itemReward slot for a random reward, or fill one child per listed item, cloning
 * itemReward when more slots are needed. Rarity selects the frame, icon and background sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferItemComp : MonoBehaviour
{
    public Text lbTitle;
    public Text lbValue;
    public Image icon;
    public Image bg;
    public GameObject panelValue;

    //Panel item
    public GameObject panelItem;
    public Image itemReward;
    public Image iconVC;

    /// <summary>
    /// itemReward is shown only when _iconItem is given, and the item panel is always hidden here.
    /// </summary>
    public void LoadCommonComp(string title, string val, Sprite _icon, Sprite _iconItem = null)
    {
        lbTitle.text = title;
        lbValue.text = val;
        icon.sprite = _icon;
        if (_iconItem != null)
        {
            itemReward.sprite = _iconItem;
        }
        itemReward.gameObject.SetActive(_iconItem != null);
        panelValue.SetActive(true);
        panelItem.SetActive(false);
    }

    public void LoadEquipmentComp(Sprite _icon, PFSpecialOfferRewardData rewardData, bool isRandom = false)
    {
        // title icon
        icon.sprite = _icon;
        
        panelValue.SetActive(false);
        panelItem.SetActive(true);
        // Hiding every slot first keeps a reused tile from showing leftovers from a longer list.
        SGGameObjectUtils.SetActiveAllChild(panelItem, false);

        // case random equipment
        if (isRandom && rewardData.randomEquipment != null && rewardData.randomEquipment.quantity > 0)
        {
            string equipmentRarityName = ADSharedUtils.GetRarityName(rewardData.randomEquipment.rarity);
            string tierName = ADSharedUtils.GetTierName(rewardData.randomEquipment.tier);
            string equipmentName = ADSharedUtils.GetEquipmentName(rewardData.randomEquipment.type);

            lbTitle.text = $"{equipmentRarityName} {tierName} {equipmentName}";

            itemReward.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rewardData.randomEquipment.rarity));
            itemReward.enabled = true;
            // This local shadows the icon field. It is itemReward's first child image, not the
            // title icon.
            Image icon = itemReward.transform.GetChild(0).GetComponent<Image>();
            icon.sprite = SGResourceManager.LoadGearIconByRarity((ItemRarity)rewardData.randomEquipment.rarity);
            bg.sprite = SGResourceManager.LoadBGOfferByRarity((ItemRarity)rewardData.randomEquipment.rarity);

            // Passing true also finds inactive children. A quantity of 3 shows as x3.
            Text text = itemReward.gameObject.GetComponentInChildren<Text>(true);
            if (text != null)
            {
                text.text = string.Format("x{0}", rewardData.randomEquipment.quantity);
            }

            itemReward.gameObject.SetActive(true);
        }
        else // case normal equipment
        {
            lbTitle.text = "Equipments";
            bg.sprite = SGResourceManager.GetCommonIcon("bg_ultimate_special");

            int itemCount = 0;

            for (int i = 0; i < rewardData.equipments.Count; ++i)
            {
                GameObject itemObj = null;

                // Reuses child i where it exists. Only extra items clone itemReward, so a clone
                // starts with the template's current sprites.
                if (i < panelItem.transform.childCount)
                {
                    itemObj = panelItem.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemObj = SGGameObjectUtils.LoadGameObject(panelItem.transform, itemReward.gameObject);
                }

                // set up item frame
                itemObj.GetComponent<Image>().sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rewardData.equipments[i].rarity));
                itemObj.GetComponent<Image>().enabled = true;

                // set up item icon
                string itemClass = ADSharedUtils.GetItemClassById(rewardData.equipments[i].id.ToString());
                Sprite itemSprite = null;

                // Only the class "Weapon" uses the weapon config, and anything else is looked up
                // as equipment. A missing config leaves the slot's previous icon sprite in place.
                if (itemClass.Equals("Weapon"))
                {
                    ConfigWeaponRecord config = SGConfigManager.configWeapon.GetWeaponByID(rewardData.equipments[i].id);
                    itemSprite = (config != null) ? SGResourceManager.GetWeaponIcon(config.icon) : null;
                }
                else
                {
                    ConfigEquipmentRecord config = SGConfigManager.configEquipment.GetEquipmentByID(rewardData.equipments[i].id);
                    itemSprite = (config != null) ? SGResourceManager.GetEquipmentIcon(config.icon) : null;
                }

                if (itemSprite != null)
                {
                    itemObj.transform.GetChild(0).GetComponent<Image>().sprite = itemSprite;
                }

                itemObj.SetActive(true);
                itemCount++;
            }

            // Disable if not used
            for (int i = itemCount; i < panelItem.transform.childCount; ++i)
            {
                panelItem.transform.GetChild(i).gameObject.SetActive(false);
            }
        }    
    }

    public void LoadAbilityComp(Sprite _icon, PFSpecialOfferRewardData rewardData, bool isRandom = false)
    {
        // title icon
        icon.sprite = _icon;

        panelValue.SetActive(false);
        panelItem.SetActive(true);
        SGGameObjectUtils.SetActiveAllChild(panelItem, false);

        // case random ability
        if (isRandom && rewardData.randomAbility != null && rewardData.randomAbility.quantity > 0)
        {
            string abilityRarityName = ADSharedUtils.GetRarityName(rewardData.randomAbility.rarity);
            lbTitle.text = $"{abilityRarityName} Ability";

            itemReward.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rewardData.randomAbility.rarity));
            // Unlike equipment, the ability frame is disabled, so only the card sprite from the
            // child image shows.
            itemReward.enabled = false;
            Image icon = itemReward.transform.GetChild(0).GetComponent<Image>();
            icon.sprite = SGResourceManager.LoadCardByRarity((ItemRarity)rewardData.randomAbility.rarity);
            bg.sprite = SGResourceManager.LoadBGOfferByRarity((ItemRarity)rewardData.randomAbility.rarity);

            Text text = itemReward.gameObject.GetComponentInChildren<Text>(true);
            if (text != null)
            {
                text.text = string.Format("x{0}", rewardData.randomAbility.quantity);
            }

            itemReward.gameObject.SetActive(true);
        }
        else // case normal ability
        {
            lbTitle.text = "Abilities";
            bg.sprite = SGResourceManager.GetCommonIcon("bg_ultimate_special");

            int itemCount = 0;
            for (int i = 0; i < rewardData.abilities.Count; ++i)
            {
                // The skill is dereferenced below without a check, so every listed ability id must
                // resolve to a skill.
                BaseSkill skill = SGResourceManager.GetSkillByDef((SkillDef)rewardData.abilities[i].id);
                GameObject itemObj = null;
                if (i < panelItem.transform.childCount)
                {
                    itemObj = panelItem.transform.GetChild(i).gameObject;
                }
                else
                {
                    itemObj = SGGameObjectUtils.LoadGameObject(panelItem.transform, itemReward.gameObject);
                }

                // Set up item frame
                itemObj.GetComponent<Image>().enabled = false;

                // Set up item icon
                itemObj.transform.GetChild(0).GetComponent<Image>().sprite = skill.GetSpriteIcon;
                itemObj.SetActive(true);
                itemCount++;
            }

            // Disable if not used
            for (int i = itemCount; i < panelItem.transform.childCount; ++i)
            {
                panelItem.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Always uses the random-character layout, so rewardData.randomCharacter must be non-null.
    /// </summary>
    public void LoadCharacterComp(Sprite _icon, PFSpecialOfferRewardData rewardData)
    {
        // title icon
        icon.sprite = _icon;

        panelValue.SetActive(false);
        panelItem.SetActive(true);

        string charRarityName = ADSharedUtils.GetRarityName(rewardData.randomCharacter.rarity);
        lbTitle.text = $"{charRarityName} Characters";

        SGGameObjectUtils.SetActiveAllChild(panelItem, false);

        itemReward.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(rewardData.randomCharacter.rarity));
        itemReward.enabled = true;
        Image iconImage = itemReward.transform.GetChild(0).GetComponent<Image>();
        iconImage.sprite = SGResourceManager.LoadGearIconByRarity((ItemRarity)rewardData.randomCharacter.rarity);
        bg.sprite = SGResourceManager.LoadBGOfferByRarity((ItemRarity)rewardData.randomCharacter.rarity);

        Text text = itemReward.gameObject.GetComponentInChildren<Text>(true);
        if (text != null)
        {
            // Shows experience rather than a count. For example, exp 500 displays +500 exp.
            text.text = string.Format("+{0} exp", rewardData.randomCharacter.exp);
        }

        itemReward.gameObject.SetActive(true);
    }

}
