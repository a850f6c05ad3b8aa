/*
 * A chest-opening reward screen: each public Show method sends a card to CardOpenController and
 * registers a callback that fills the detail panel for that reward. Each reward is also queued,
 * and the next one pushes the older one out to the panel, so the panel can trail the cards by one
 * reward. Currency and upgradeable rewards share the upgradable group, while equipment uses its
 * own group with attribute rows that are pooled under two containers and reused by later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemChestRewardSolo : MonoBehaviour
{
    /// <summary>
    /// Currency reward: amount is shown on the card, and currentgold is shown in the panel's exp
    /// text slot.
    /// </summary>
    public struct CurrencyData
    {
        public int amount;
        public int currentgold;
        public string currencyName;
        public string currencyIcon;

        public CurrencyData(int amount,int currentgold, string currencyName, string currencyIcon)
        {
            this.amount = amount;
            this.currentgold = currentgold;
            this.currencyName = currencyName;
            this.currencyIcon = currencyIcon;
        }
    }

    /// <summary>
    /// Upgradeable reward: existed, level and the exp pair decide whether the panel reads as max,
    /// in progress or ready to upgrade.
    /// </summary>
    public struct UpgradeableData
    {
        public bool isPassiveSkill;
        public bool existed;
        public Texture2D itemIcon;
        public string itemName;
        public AbilityRarity rarity;
        public int itemValue;
        public int level;
        public int expTotal;
        public int expMax;
        public bool isFastTap;
        public bool isCharacter;

        public UpgradeableData(bool isPassiveSkill, bool existed, Texture2D itemIcon, string itemName, AbilityRarity rarity, int itemValue, int level, int expTotal, int expMax,
            bool isFastTap, bool isCharacter)
        {
            this.isPassiveSkill = isPassiveSkill;
            this.existed = existed;
            this.itemIcon = itemIcon;
            this.itemName = itemName;
            this.rarity = rarity;
            this.itemValue = itemValue;
            this.level = level;
            this.expTotal = expTotal;
            this.expMax = expMax;
            this.isFastTap = isFastTap;
            this.isCharacter = isCharacter;
        }
    }

    public struct EquipmentData
    {
        public Texture2D itemIcon;
        public string itemName;
        public AbilityRarity rarity;
        public int level;
        public LineInfoStatsData[] attributeBase;
        public LineInfoStatsData[] attributeBonus;
        public bool isFastTap;

        public EquipmentData(Texture2D itemIcon, string itemName, AbilityRarity rarity, int level, LineInfoStatsData[] attributeBase, LineInfoStatsData[] attributeBonus, bool isFastTap)
        {
            this.itemIcon = itemIcon;
            this.itemName = itemName;
            this.rarity = rarity;
            this.level = level;
            this.attributeBase = attributeBase;
            this.attributeBonus = attributeBonus;
            this.isFastTap = isFastTap;
        }
    }

    public Text txt_SigleItemName;
    public Text txt_SigleItemRarity;
    public Text txt_CardsRemain;
    public Animator animItemReward;

    [Header("Upgradable Item")]
    public GameObject UpgradableItemGroup;
    public Image img_expProgress;
    public Image img_expProgressFull;
    public Image img_iconUp;
    public Text txt_UpgradableLevel;
    public Text txt_UpgradableExp;
    public Text txt_Upgradeable;
    public GameObject ExpBar;
    public Sprite spr_IconUp;
    public Sprite spr_Gold;

    [Header("Equipment Item")]
    public GameObject EquipmentItemGroup;
    public Transform BaseAttributeContainer;
    public Transform BonusAttributeContainer;

    [Header("Prefab")]
    public GameObject AttributePrefab;

    [Header("Card")]
    public CardOpenChestCtrl CardOpenController;

    /// <summary>
    /// Holds boxed reward structs for ShowPrevious; after the first reward it keeps exactly one
    /// entry, the latest one.
    /// </summary>
    Queue<object> qData = new Queue<object>();

    private void OnEnable()
    {
        // Restarts the "off" state at time 0 each time the object is enabled, so a reused panel
        // starts hidden until a Show call plays "on".
        animItemReward.Play("off",-1,0);
    }

    /// <summary>
    /// Shows one group and hides the other; for equipment it first hides every attribute row so
    /// GetALineInfo can reactivate only as many rows as the new item needs.
    /// </summary>
    public void Reset(bool isUpgradable)
    {
        UpgradableItemGroup.SetActive(isUpgradable);
        EquipmentItemGroup.SetActive(!isUpgradable);

        if (!isUpgradable)
        {
            SetActiveChildren(BonusAttributeContainer, false);
            SetActiveChildren(BaseAttributeContainer, false);
        }
        // Direct children of both groups are turned back on, undoing ShowCurrencyData hiding
        // txt_Upgradeable and similar changes.
        SetActiveChildren(UpgradableItemGroup.transform, true);
        SetActiveChildren(EquipmentItemGroup.transform, true);
    }

    void SetActiveChildren(Transform pa, bool active)
    {
        if (pa.childCount > 0)
        {
            for (int i = 0; i < pa.childCount; i++)
            {
                pa.GetChild(i).gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// The first call only stores its reward, and each later call shows the reward before it. For
    /// example, with rewards A then B, A is shown only when B arrives and B then waits in the
    /// queue.
    /// </summary>
    void ShowPrevious(object inc)
    {
        qData.Enqueue(inc);
        if (qData.Count < 2)
        {
            return;
        }
        object obj = qData.Peek();
        qData.Dequeue();

        // GetType on the boxed struct must match exactly, so any other type is dequeued and
        // silently dropped.
        System.Type type = obj.GetType();

        if (type == typeof(CurrencyData))
        {
            ShowCurrencyData((CurrencyData)obj);
        }
        else if (type == typeof(UpgradeableData))
        {
            ShowUpgradeData((UpgradeableData)obj);
        }
        else if (type == typeof(EquipmentData))
        {
            ShowEquipmentData((EquipmentData)obj);
        }
    }

    /// <summary>
    /// Reuses the upgradable layout instead of calling Reset, repurposing the level and exp texts
    /// as a gold label and the current total and showing a full bar with the gold sprite.
    /// </summary>
    void ShowCurrencyData(CurrencyData data)
    {
     
        UpgradableItemGroup.SetActive(true);
        EquipmentItemGroup.SetActive(false);
        SetActiveChildren(UpgradableItemGroup.transform, true);

        txt_Upgradeable.gameObject.SetActive(false);
        txt_UpgradableLevel.text = "Current Gold:";
        txt_UpgradableExp.text = data.currentgold.ToString(); ;
        img_expProgress.enabled = false;
        img_expProgressFull.enabled = true;

        img_expProgress.fillAmount = 1;
        img_iconUp.sprite = spr_Gold;

        txt_SigleItemName.gameObject.SetActive(true);
        txt_SigleItemName.text = data.currencyName;
        txt_SigleItemRarity.text = string.Empty;

        animItemReward.Play("on",-1,0);
    }

    void ShowUpgradeData(UpgradeableData data)
    {
        Reset(true);

        txt_SigleItemName.text = data.itemName;
        txt_SigleItemRarity.text = ADUtils.GetAbilityRarityText(data.rarity);

        txt_UpgradableLevel.enabled = data.existed;
        // {2} is the title-cased level word and {1} the number, so level 3 renders as the word
        // then 3, wrapped in the rarity colour.
        txt_UpgradableLevel.text = string.Format("<color={0}>{2} {1}</color>",
            ADUtils.GetAbilityRarityColorCode(data.rarity),
            data.level,
            I2.Loc.GoogleTranslation.TitleCase(I2.Loc.ScriptLocalization.UI_LEVEL));
        // An expMax of 0 or less marks a maxed item and shows the localized max text instead of a
        // fraction.
        txt_UpgradableExp.text = data.expMax > 0 ? (data.expTotal.ToString() + "/" + data.expMax) : I2.Loc.ScriptLocalization.ABILITY_MAX;

        // Upgradable needs an owned, non-maxed item whose exp has reached the cap. For example,
        // 12/10 is true and 9/10 is false.
        bool isUpdatable = (data.expMax > 0)
            && data.existed
            && !(data.expTotal < data.expMax);

        img_iconUp.sprite = spr_IconUp;
        // The upgrade text and icon appear only when upgradable, and the full-bar image then
        // replaces the partial bar.
        txt_Upgradeable.enabled = img_iconUp.enabled = isUpdatable;
        txt_Upgradeable.text = data.existed ? I2.Loc.ScriptLocalization.UI_UPGRADE_AVAILABLE.ToUpper() : I2.Loc.ScriptLocalization.UI_NEW.ToUpper();
        img_expProgress.enabled = !isUpdatable;
        img_expProgressFull.enabled = isUpdatable;

        if (data.expMax > 0)
        {
            // Clamped because exp can pass the cap: 12/10 gives 1.2, which becomes 1.
            img_expProgress.fillAmount = Mathf.Clamp01((float)data.expTotal / (float)data.expMax);
        }
        else
        {
            img_expProgress.fillAmount = 1;
        }

        animItemReward.Play("on",-1,0);
    }

    void ShowEquipmentData(EquipmentData data)
    {
        Reset(false);

        txt_SigleItemName.text = data.itemName;
        txt_SigleItemRarity.text = ADUtils.GetAbilityRarityText(data.rarity);

        ShowAbilityAttributes(BaseAttributeContainer, data.attributeBase);
        ShowAbilityAttributes(BonusAttributeContainer, data.attributeBonus);

        animItemReward.Play("on",-1,0);
    }

    public void ShowGold(CurrencyData data)
    {
        // Card label for gold, for example an amount of 250 gives "+ 250".
        string currAmount = string.Format("+ {0}", data.amount.ToString());
        Texture2D tex = SGResourceManager.GetCommonIconTex("gold_in_chest_bgd");
        Texture2D tex2 = SGResourceManager.GetCommonIconTex("gold_in_chest_bgd");
        CardOpenController.OnOpenChest(new CardOpenChestCtrl.CardData(true, currAmount, true, tex, tex, tex2, null, false, AbilityRarity.Common,false), delegate
        {
            ShowCurrencyData(data);
        });

        ShowPrevious(data);
    }

    public void ShowUpgradableData(UpgradeableData data)
    {
        // A count label such as "x3" appears only for values above zero, and zero or negative
        // leaves the card unlabelled.
        string currAmount = data.itemValue > 0 ? string.Format("x{0}", data.itemValue) : string.Empty;
        // Characters use a rarity frame texture as the card face, while other items use their own
        // icon.
        Texture2D tex = data.isCharacter ? SGResourceManager.GetRarityFramesTex(ADSharedUtils.GetRarityName((int)data.rarity)) : data.itemIcon;
        CardOpenController.OnOpenChest(new CardOpenChestCtrl.CardData(data.isPassiveSkill, currAmount 
            ,!data.isCharacter, tex , data.itemIcon, null, null,data.isFastTap,data.rarity,data.isCharacter), delegate
        {
            ShowUpgradeData(data);
        });

        ShowPrevious(data);
    }

    public void ShowEquipmentItem(EquipmentData data)
    {
        // The equipment card shows the level as text, with the frame and background chosen by
        // rarity name.
        string lvl = string.Format("{0} {1}", I2.Loc.GoogleTranslation.UppercaseFirst(I2.Loc.ScriptLocalization.UI_LEVEL), data.level);
        Texture2D tex = SGResourceManager.GetRarityFramesTex(ADSharedUtils.GetRarityName((int)data.rarity));
        Texture2D tex2 = SGResourceManager.GetRarityBackgroundTex(ADSharedUtils.GetRarityName((int)data.rarity));
        CardOpenController.OnOpenChest(new CardOpenChestCtrl.CardData(true, lvl, false, tex, data.itemIcon, tex2,
            null, data.isFastTap,data.rarity, false), delegate
        {
            ShowEquipmentData(data);
        });

        ShowPrevious(data);
    }

    /// <summary>
    /// An empty array writes nothing, so the container keeps whatever visibility Reset left, which
    /// is all rows hidden.
    /// </summary>
    void ShowAbilityAttributes(Transform container, LineInfoStatsData[] datas)
    {
        if (container == null || datas.Length == 0)
        {
            return;
        }

        for (int i = 0; i < datas.Length; i++)
        {    
            GetALineInfo(container).SetData(datas[i]);
        }
    }

    /// <summary>
    /// Reuses the first inactive child, and only when none is inactive does it instantiate a new
    /// row. For example, 4 pooled rows and 5 attributes reuse 4 rows and create 1, while 2
    /// attributes leave the other 2 hidden.
    /// </summary>
    LineInfoStats GetALineInfo(Transform container)
    {
        LineInfoStats result = null;
        if (container.childCount == 0)
        {
            result = GetNewLineInfo(AttributePrefab, container);
        }
        else
        {
            for (int i = 0; i < container.childCount; i++)
            {
                if (!container.GetChild(i).gameObject.activeSelf)
                {
                    result = container.GetChild(i).GetComponent<LineInfoStats>();
                    result.gameObject.SetActive(true);
                    break;
                }
            }
        }

        if (result == null)
        {
            result = GetNewLineInfo(AttributePrefab, container);
        }

        return result;
    }

    LineInfoStats GetNewLineInfo(GameObject template, Transform container)
    {
        GameObject obj = Instantiate(template);
        obj.transform.SetParent(container);
        // Scale is set after parenting, so the row's local scale is 1.2 by 1.2 regardless of the
        // container's scale.
        obj.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        return obj.GetComponent<LineInfoStats>();
    }
}
