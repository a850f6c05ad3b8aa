using System;
using UnityEngine;
using UnityEngine.UI;

#if AD_I2_LOC
using I2.Loc;
#endif

public class AbilityItemPrefab : MonoBehaviour
{
    public Material Mat_Grayscale;
    public Sprite ProcessFill1;
    public Sprite ProcessFill2;
    public Sprite ProcessFill3;
    public Color[] Color_BGText;
    public Color[] Color_LevelText;
    public AbilityUI abilityUI;
    public AbilityListSelect abilityListSelectUI;
    public GameObject Go_Group_Exp;

    public Image ImgIcon;
    public Image Img_Exp;
    public Image Img_ProcessBg;

    public Image Img_Arrow;
    public Image Img_LevelBG;
    public Image Img_Empty;
    public Image Img_Hightligher;
    public Text Txt_Level;
    public Text Txt_Exp;
    public Text Txt_Unlock;

    public int Index;
    public int ID;
    public AbilityItemData Data;

    public void Init()
    {

    }

    private void Awake()
    {
        AbilityUI.EventOnClickedItem += OnClickedAbility;
    }

    private void OnDestroy()
    {
        AbilityUI.EventOnClickedItem -= OnClickedAbility;
    }

    private void Start()
    {
        if (Img_Hightligher != null)
        {
            Img_Hightligher.enabled = false;
            if (Data != null)
            {
                Img_Hightligher.enabled = (AbilityUI.Instance.AbilitiSeleted == Data);
            }
        }
    }

    public void SetDataReview(AbilityItemData itemData, int itemIndex)
    {
        if (itemData.ItemSkill.targetType == AbilityTargetType.Innate)
        {
            if (Img_ProcessBg != null) Img_ProcessBg.gameObject.SetActive(false);
            Img_LevelBG.gameObject.SetActive(false);
        }
        else
        {
            if (Img_ProcessBg != null) Img_ProcessBg.gameObject.SetActive(true);
            Img_LevelBG.gameObject.SetActive(true);
        }

        Data = itemData;
        Index = itemIndex;
        ID = itemData.ID;
        if (itemData.ItemSkill.GetIcon != null)
        {
            ImgIcon.sprite = SGResourceManager.GetAbilityIcon(itemData.ItemSkill.iconName);
            if (itemData.IsUnlock)
            {
                ImgIcon.material = null;
            }
            else
            {
                ImgIcon.material = Mat_Grayscale;
            }
        }

        if (Go_Group_Exp != null)
        {
            if (itemData.IsUnlock)
            {
                Go_Group_Exp.SetActive(true);
            }
            else
            {
                Go_Group_Exp.SetActive(false);
            }
        }

        if (itemData.IsUnlock)
        {
            if (Img_LevelBG != null)
            {
                Img_LevelBG.color = Color_BGText[(int)itemData.ItemSkill.abilityRarity];
            }

            if (Txt_Level != null)
            {
                Txt_Level.color = Color_LevelText[(int)itemData.ItemSkill.abilityRarity];
            }

            Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + ((int)itemData.Level).ToString();

            if (Txt_Unlock != null)
            {
                Txt_Unlock.gameObject.SetActive(false);
            }
        }
        else
        {
            if (Img_LevelBG != null)
            {
                Img_LevelBG.color = Color_BGText[0];
            }

            if (Txt_Level != null)
            {
                Txt_Level.color = Color_LevelText[0];
            }

            ConfigAbilityUnlockRecord abilityUnlock = SGConfigManager.configAbilityUnlock.GetConfigById(itemData.ID);
            if (abilityUnlock != null)
            {
                if (SGPlayersManager.PlayerMe.Rank >= abilityUnlock.unlockAt)
                {
                    Txt_Level.text = string.Empty;
                    if (Txt_Unlock != null)
                    {
                        Txt_Unlock.text = I2.Loc.ScriptLocalization.UI_NOT_FOUND;
                        Txt_Unlock.color = Color_LevelText[5];
                        Txt_Unlock.gameObject.SetActive(true);
                    }
                }
                else
                {
                    Txt_Level.text = I2.Loc.ScriptLocalization.ABILITY_UNLOCK_AT;
                    Txt_Level.color = Color_LevelText[4];

                    if (Txt_Unlock != null)
                    {
                        Txt_Unlock.text = ADUtils.GetRankNameLocalize(abilityUnlock.unlockAt); ;
                        Txt_Unlock.color = Color_LevelText[4];
                        Txt_Unlock.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                Txt_Level.text = string.Empty;
                if (itemData.ItemSkill.targetType == AbilityTargetType.Innate)
                {
                    if (Txt_Unlock != null)
                    {
                        Txt_Unlock.text = I2.Loc.ScriptLocalization.ABILITY_TYPE_INNATE;
                        Txt_Unlock.color = Color_LevelText[4];
                        Txt_Unlock.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (Txt_Unlock != null)
                    {
                        Txt_Unlock.gameObject.SetActive(false);
                    }
                }

            }
        }

        if (Img_LevelBG != null)
        {
            Img_LevelBG.sprite = SGResourceManager.GetBGAbilityIcon(itemData.ItemSkill.passiveSkill);
        }

        ConfigUpgradeAbilityRecord configUpgradeAbility = SGConfigManager.configUpgradeAbility.GetConfigByLevel(Data.Level);
        int amount = configUpgradeAbility != null ? configUpgradeAbility.GetAmount(Data.ItemSkill.abilityRarity) : 0;
        if (configUpgradeAbility != null)
        {
            Txt_Exp.text = string.Format("{0}/{1}", Data.Exp, amount > 0 ? amount.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);
        }
        float processExpFillAmout = amount > 0 ? ((float)Data.Exp / (float)amount) : 1;
        if (Img_Arrow != null && Img_Exp != null)
        {
            Img_Exp.fillAmount = processExpFillAmout > 1 ? 1 : processExpFillAmout;
            if (amount <= 0)
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill3;
            }
            else if ((Data.Exp >= amount))
            {
                Img_Arrow.gameObject.SetActive(true);
                Img_Exp.sprite = ProcessFill1;
            }
            else
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill2;
            }
        }

        OnClickedAbility(Data);
    }

    public void SetData(AbilityItemData itemData, int itemIndex)
    {
        if (itemData.ItemSkill.targetType == AbilityTargetType.Innate)
        {
            if (Img_ProcessBg != null) Img_ProcessBg.gameObject.SetActive(false);
            Img_LevelBG.gameObject.SetActive(false);
        }
        else
        {
            if (Img_ProcessBg != null) Img_ProcessBg.gameObject.SetActive(true);
            Img_LevelBG.gameObject.SetActive(true);
        }

        Data = itemData;
        Index = itemIndex;
        ID = itemData.ID;
        if (itemData.ItemSkill.GetIcon != null)
        {
            ImgIcon.sprite = SGResourceManager.GetAbilityIcon(itemData.ItemSkill.iconName);
        }

        Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + ((int)itemData.Level).ToString();

        ConfigUpgradeAbilityRecord configUpgradeAbility = SGConfigManager.configUpgradeAbility.GetConfigByLevel(Data.Level);
        int amount = configUpgradeAbility != null ? configUpgradeAbility.GetAmount(Data.ItemSkill.abilityRarity) : 0;
        if (configUpgradeAbility != null)
        {
            Txt_Exp.text = string.Format("{0}/{1}", Data.Exp, amount > 0 ? amount.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);
        }
        float processExpFillAmout = amount > 0 ? ((float)Data.Exp / (float)amount) : 1;
        if (Img_Arrow != null && Img_Exp != null)
        {
            Img_Exp.fillAmount = processExpFillAmout > 1 ? 1 : processExpFillAmout;
            if (amount <= 0)
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill3;
            }
            else if ((Data.Exp >= amount))
            {
                Img_Arrow.gameObject.SetActive(true);
                Img_Exp.sprite = ProcessFill1;
            }
            else
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill2;
            }
        }

        if (Img_LevelBG != null)
        {
            Img_LevelBG.color = Color_BGText[(int)itemData.ItemSkill.abilityRarity];
            Img_LevelBG.sprite = SGResourceManager.GetBGAbilityIcon(itemData.ItemSkill.passiveSkill);
        }

        if (Txt_Level != null)
        {
            Txt_Level.color = Color_LevelText[(int)itemData.ItemSkill.abilityRarity];
        }

        OnClickedAbility(Data);
    }

    public void OnClickAbitily_Upgrade()
    {
        SfxController.Sound.MenuBtnTap();
        if (abilityUI != null)
        {
            abilityUI.OnClickAbilityItem(Data);
        }
        GameController.Instance.playerDemo.GetComponent<PlayerDemoController>().ResetPositionAndPlay(Data.ID);
        Vector3 pos = gameObject.transform.position;
        pos.x -= 5f;
    }

    public void OnClickAbitily_Select()
    {
        SfxController.Sound.MenuBtnTap();
        if (abilityListSelectUI != null)
        {
            abilityListSelectUI.AbilityItem(Data);
        }
    }
    private void OnClickedAbility(AbilityItemData dat)
    {
        if (dat == null || Data == null || AbilityUI.Instance == null || AbilityUI.Instance.AbilitiSeleted == null)
        {
            return;
        }

        if (Img_Hightligher != null)
        {
            var isSelected = AbilityUI.Instance.AbilitiSeleted.ItemSkill.id == Data.ItemSkill.id;
            Img_Hightligher.enabled = isSelected;
        }
    }

    private void OnEnable()
    {
        if (AbilityUI.Instance)
        {
            OnClickedAbility(AbilityUI.Instance.AbilitiSeleted);
        }
    }

    public void SetItemData_Show(AbilityItemData itemData)
    {
        Data = itemData;
        ID = itemData.ID;
        if (itemData.ItemSkill.GetIcon != null)
        {
            ImgIcon.sprite = SGResourceManager.GetAbilityIcon(itemData.ItemSkill.iconName);
        }

        Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + ((int)itemData.Level).ToString();
        ConfigUpgradeAbilityRecord configUpgradeAbility = SGConfigManager.configUpgradeAbility.GetConfigByLevel(Data.Level);

        int amount = configUpgradeAbility != null ? configUpgradeAbility.GetAmount(Data.ItemSkill.abilityRarity) : 0;
        if (configUpgradeAbility != null)
        {
            Txt_Exp.text = string.Format("{0}/{1}", Data.Exp, amount > 0 ? amount.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);
        }

        float processExpFillAmout = amount > 0 ? ((float)Data.Exp / (float)amount) : 1;
        if (Img_Arrow != null && Img_Exp != null)
        {
            Img_Exp.fillAmount = processExpFillAmout > 1 ? 1 : processExpFillAmout;
            if (amount <= 0)
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill3;
            }
            else if ((Data.Exp >= amount))
            {
                Img_Arrow.gameObject.SetActive(true);
                Img_Exp.sprite = ProcessFill1;
            }
            else
            {
                Img_Arrow.gameObject.SetActive(false);
                Img_Exp.sprite = ProcessFill2;
            }
        }

        if (Img_LevelBG != null)
        {
            Img_LevelBG.color = Color_BGText[(int)itemData.ItemSkill.abilityRarity];
        }

        if (Txt_Level != null)
        {
            Txt_Level.color = Color_LevelText[(int)itemData.ItemSkill.abilityRarity];
        }

        if (Img_Empty != null)
        {
            Img_Empty.gameObject.SetActive(false);
        }
    }

    public void SetItemData_Show_Empty()
    {
        if (Img_Empty != null)
        {
            Img_Empty.gameObject.SetActive(true);
        }
    }
}
