using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using RALNEREX.PFLog;
using PFLogEvent = RALNEREX.PFLog.LogEvent;
using RALNEREX.UnityNetwork;

public class PopupTutorialPickItem : UIDialog
{
    public static PopupTutorialPickItem Instance;
    public GameObject Go_NPC;
    public Text Txt_NPC;

    private int StepIndex = 0;

    //----[Ability]----------------
    public List<TutorialAbilityItemPrefab> ListAbilityItem;
    public GameObject Go_PrefabAbility;
    public GameObject Go_ContentAbility;
    public GameObject Go_Group_Ability;
    public Button BtnAbilityOk;

    //----[Equipment]-------
    public List<TutorialEquipmentItemPrefab> ListEquipmentItem;
    public GameObject Go_PrefabItem;
    public GameObject Go_ContentItem;
    public GameObject Go_Group_Item;
    public Button BtnEquipmentOk;
    //----------------------

    private void Awake()
    {
        if (PopupTutorialPickItem.Instance == null)
        {
            PopupTutorialPickItem.Instance = this;
        }

        LoadAbility();
        LoadEquipmentItem();

        StepIndex = 0;
    }

    private void OnEnable()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        TryCatchAndroidBackKey(CloseDialog);
#endif

        // NPC Chat
        ShowChatNPC(0);
    }

    private void LoadAbility()
    {
        if (ListAbilityItem == null)
        {
            ListAbilityItem = new List<TutorialAbilityItemPrefab>();
        }

        PlayerMeModel localPlayer = SGPlayersManager.PlayerMe;
        foreach (KeyValuePair<int, AbilityDetail> item in localPlayer.Inventory.listAbility)
        {
            var itemPrefab = GameObject.Instantiate(Go_PrefabAbility);
            itemPrefab.transform.position = Vector3.zero;
            itemPrefab.transform.SetParent(Go_ContentAbility.transform);
            itemPrefab.transform.localScale = Vector3.one;

            var itemData = itemPrefab.GetComponent<TutorialAbilityItemPrefab>();
            var tAbilityData = new AbilityItemData();
            tAbilityData.ID = item.Value.ID;
            tAbilityData.ItemSkill = SGResourceManager.GetAbilityByID(item.Value.ID);
            tAbilityData.Level = item.Value.Level;
            tAbilityData.Exp = item.Value.Exp;
            itemData.Data = tAbilityData;
            itemData.SetItemData_Show(itemData.Data);

            ListAbilityItem.Add(itemData);
        }

        if (localPlayer.Inventory.listAbility.Count == 0)
        {
            ADAnalytic.TutorialSkip("ability_select", 1);
            PFLogEvent.TutorialSkip("Skip Tutorial pick ability, not ability  ", "1");
            CloseDialog();
        }
    }

    private void LoadEquipmentItem()
    {
        if (ListEquipmentItem == null)
        {
            ListEquipmentItem = new List<TutorialEquipmentItemPrefab>();
        }

        PlayerMeModel localPlayer = SGPlayersManager.PlayerMe;
        foreach (KeyValuePair<string, ItemDetail> item in localPlayer.Inventory.listItems)
        {
            if (item.Value.ClassItem.Equals("Weapon"))
            {
                if (ListEquipmentItem.Find(r => r.Data.itemDetail.IDItem == item.Value.IDItem) == null)
                {
                    var itemPrefab = GameObject.Instantiate(Go_PrefabItem);
                    itemPrefab.transform.position = Vector3.zero;
                    itemPrefab.transform.SetParent(Go_ContentItem.transform);
                    itemPrefab.transform.localScale = Vector3.one;

                    var itemData = itemPrefab.GetComponent<TutorialEquipmentItemPrefab>();

                    itemData.Data = new InventoryItemData();
                    itemData.Data.instanceId = item.Key;
                    itemData.Data.itemDetail = item.Value;
                    itemData.Data.itemDetail.IsEquip = false;

                    ConfigWeaponRecord Weapon = SGConfigManager.configWeapon.GetWeaponByID(item.Value.IDItem);
                    if (Weapon != null)
                    {
                        itemData.Data.itemDetail.ItemName = Weapon.displayName;

                        itemData.Data.itemDetail.Icon = SGResourceManager.GetWeaponIcon(Weapon.icon);
                    }
                    itemData.SetItemData(itemData.Data, 0);

                    ListEquipmentItem.Add(itemData);
                }
            }
        }

        if (localPlayer.Inventory.listItems.Count == 0)
        {
            ADAnalytic.TutorialSkip("equipment_select", 1);
            PFLogEvent.TutorialSkip("Skip Tutorial pick equipment, not equipment  ", "1");
            CloseDialog();
        }
    }

    public void OnClickAbility_Ok()
    {
        //kiem tra lai xem da chon du so ability chua
        List<PFAbilityEquipped> listAbilityEquip = new List<PFAbilityEquipped>();
        for (int i = 0; i < ListAbilityItem.Count; i++)
        {
            if (ListAbilityItem[i].IsChoose)
            {
                PFAbilityEquipped tData = new PFAbilityEquipped();
                tData.id = ListAbilityItem[i].ID;
                tData.idChar = GameConst.DEFAULT_CHARACTER_ID;
                listAbilityEquip.Add(tData);
            }
        }

        if (listAbilityEquip.Count == 4)
        {
            EquipAbilityRequest request = new EquipAbilityRequest(listAbilityEquip);

            ManualSingletonMono<SGUNet>.Instance.Request<EquipAbilityResponse>(request, (EquipAbilityResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed)
                {
                    if (res.ErrorCode == ErrorCode.None)
                    {
                        Debug.Log("Equip Ability success");
                        ADAnalytic.TutorialAbilityPick(listAbilityEquip[0].id, listAbilityEquip[1].id, listAbilityEquip[2].id, listAbilityEquip[3].id);
                        SGPlayersManager.PlayerMe.AbilityEquipped.Clear();
                        for (int i = 0; i < listAbilityEquip.Count; i++)
                        {

                            if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(listAbilityEquip[i].id))
                            {
                                AbilityDetail ability = SGPlayersManager.PlayerMe.Inventory.listAbility[listAbilityEquip[i].id];

                                GeneralItemEquipped id = new GeneralItemEquipped()
                                {
                                    id = ability.ID,
                                    idChar = listAbilityEquip[i].idChar,
                                    itemClass = "Ability",
                                    level = ability.Level
                                };

                                SGPlayersManager.PlayerMe.AbilityEquipped.Add(id);
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("Equip Ability Error: " + (int)res.ErrorCode);
                        UIManager.ShowMessage("Equip Ability Error: " + (int)res.ErrorCode);
                    }
                }
            });

            ShowChatNPC(1);
        }
    }

    public void OnClickEquipment_Ok()
    {
        List<PFGearEquipped> listItemEquip = new List<PFGearEquipped>();
        for (int i = 0; i < ListEquipmentItem.Count; i++)
        {
            if (ListEquipmentItem[i].IsChoose)
            {
                PFGearEquipped tGear = new PFGearEquipped();
                tGear.instanceId = ListEquipmentItem[i].Data.instanceId;
                tGear.idChar = GameConst.DEFAULT_CHARACTER_ID;
                listItemEquip.Add(tGear);
            }
        }

        if (listItemEquip.Count == 1)
        {
            EquipItemRequest request = new EquipItemRequest(listItemEquip);

            ManualSingletonMono<SGUNet>.Instance.Request<EquipItemResponse>(request, (EquipItemResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
            {
                if (state == SGURequestUnit.State.Completed)
                {
                    if (res.ErrorCode == ErrorCode.None)
                    {
                        Debug.Log("EquipItem success");

                        int weaponID = 0;
                        TutorialEquipmentItemPrefab tWeaponInfo = ListEquipmentItem.Find(r => (r.Data != null && r.Data.instanceId == listItemEquip[0].instanceId));
                        if (tWeaponInfo != null)
                        {
                            weaponID = tWeaponInfo.Data.itemDetail.IDItem;
                        }
                        ADAnalytic.TutorialEquimentPick(weaponID);

                        SGPlayersManager.PlayerMe.ItemsEquipped.Clear();
                        for (int i = 0; i < listItemEquip.Count; i++)
                        {
                            ItemDetail item = SGPlayersManager.PlayerMe.Inventory.listItems[listItemEquip[i].instanceId];

                            Dictionary<string, string> cdata = new Dictionary<string, string>();
                            cdata.Add("item_level", item.Level.ToString());
                            cdata.Add("item_star", item.Star.ToString());
                            cdata.Add("bonusAttrLevel", item.BonusAttrLevel.ToString());
                            if (!string.IsNullOrEmpty(item.BonusAttr)) cdata.Add("item_bonus", item.BonusAttr);

                            GeneralItemEquipped ge = new GeneralItemEquipped()
                            {
                                id = item.IDItem,
                                instanceId = listItemEquip[i].instanceId,
                                idChar = listItemEquip[i].idChar,
                                itemClass = item.ClassItem,
                                level = item.Level,
                                customData = cdata
                            };

                            SGPlayersManager.PlayerMe.ItemsEquipped.Add(ge);

                            SGPlayersManager.PlayerMe.Inventory.listItems[listItemEquip[i].instanceId].IsEquip = true;
                        }

                        //init weapon => show local char
                        if (ManualSingletonMono<ControllCharacterMenu>.Instance != null)
                        {
                            ManualSingletonMono<ControllCharacterMenu>.Instance.ChangeCharacterEquipped();
                        }
                       
                    }
                    else
                    {
#if UNITY_EDITOR
                        UIManager.ShowMessage("EquipItem Error: " + (int)res.ErrorCode);
#endif
                        Debug.LogError("EquipItem Error: " + (int)res.ErrorCode);

                        if (res.ErrorCode == ErrorCode.EQUIP_ITEM_WEIGHT_EXCEED_LIMIT)
                        {
                            UIManager.ShowMessage(I2.Loc.ScriptLocalization.ERROR_CODE_10102);
                            return;
                        }
                    }
                }
                else if (state == SGURequestUnit.State.Requesting)
                {
                    Debug.Log("Requesting... Pls wait");
                }
                else if (state == SGURequestUnit.State.Timeout)
                {
                    Debug.Log("Request time out");
                }
            });

            Debug.LogWarning("finish Pick Item");

            ShowChatNPC(2);
        }
    }

    public void ShowChatNPC(int index)
    {
        // show NPC Chat
        StepIndex = index;
        if (StepIndex == 0)
        {
            ADAnalytic.TutorialStart("ability_select");
            PFLogEvent.TutorialStart("ability_select");
            ADAnalytic.TutorialStep("ability_select", 1);
            Txt_NPC.text = I2.Loc.ScriptLocalization.TUT24_DESC;

            Go_NPC.SetActive(true);
            StepIndex++;
        }
        else if (StepIndex == 1)
        {
            ADAnalytic.TutorialStep("ability_select", 3);
            ADAnalytic.TutorialComplete("ability_select");
            PFLogEvent.TutorialComplete("ability_select");

            ADAnalytic.TutorialStart("equipment_select");
            ADAnalytic.TutorialStep("equipment_select", 1);
            PFLogEvent.TutorialStart("equipment_select");

            Go_Group_Ability.SetActive(false);
            Txt_NPC.text = I2.Loc.ScriptLocalization.TUT25_DESC;

            Go_NPC.SetActive(true);
            StepIndex++;
        }
        else if (StepIndex == 2)
        {
            ADAnalytic.TutorialStep("equipment_select", 3);
            ADAnalytic.TutorialComplete("equipment_select");
            PFLogEvent.TutorialComplete("equipment_select");

            ADAnalytic.TutorialFinish();
            PFLogEvent.TutorialFinish(2);

            Go_Group_Item.gameObject.SetActive(false);

            CloseDialog();
        }
        else
        {
            ADAnalytic.TutorialSkip("Skip Tutorial Chat NPC ", StepIndex);
            PFLogEvent.TutorialSkip("Skip Tutorial Chat NPC ", StepIndex.ToString());
            CloseDialog();
        }

    }

    public void NPCChatCompled()
    {
        if (StepIndex == 1)
        {
            ADAnalytic.TutorialStep("ability_select", 2);
            Go_NPC.SetActive(false);
            Go_Group_Ability.SetActive(true);
        }
        else if (StepIndex == 2)
        {
            ADAnalytic.TutorialStep("equipment_select", 2);
            Go_NPC.SetActive(false);
            Go_Group_Item.SetActive(true);
        }
        else
        {
            ADAnalytic.TutorialSkip("Skip Tutorial 2 ", StepIndex);
            PFLogEvent.TutorialSkip("Skip Tutorial 2 ", StepIndex.ToString());
            CloseDialog();
        }
    }

}

public class TutorialAbilityItemPrefab : AbilityItemPrefab, IPointerEnterHandler, IPointerExitHandler
{
    public AbilityPopupInfo abilityPopupInfo;
    public Image Img_IconEquip;
    private Button btnItem;

    private bool tapHold;
    private float tapHoldTime;

    private bool isChoose;
    public bool IsChoose
    {
        get
        {
            return isChoose;
        }
        set
        {
            isChoose = value;
            ChangeChoose(value);
        }
    }

    void LateUpdate()
    {
        if (tapHold)
        {
            tapHoldTime += Time.deltaTime;
            if (tapHoldTime > GameConst.TIME_DELAY_SHOW_INFO)
            {
                tapHold = false;
                ShowPopupInfo(true);
                tapHoldTime = 0f;
            }
        }
    }

    public void ShowPopupInfo(bool isOn)
    {
        if (isOn)
        {
            abilityPopupInfo.SetData(Data);

            abilityPopupInfo.gameObject.SetActive(true);
        }
        else
        {
            abilityPopupInfo.gameObject.SetActive(false);
        }
    }

    public void OnClickItem()
    {
        SfxController.Sound.MenuBtnTap();
        
        if (PopupTutorialPickItem.Instance.ListAbilityItem.FindAll(r=> r.IsChoose).Count >= 4 && !IsChoose)
        {
            return;
        }

        IsChoose = !IsChoose;
        
        if(PopupTutorialPickItem.Instance.ListAbilityItem.FindAll(r => r.IsChoose).Count == 4)
        {
            PopupTutorialPickItem.Instance.BtnAbilityOk.interactable = true;
        }
        else
        {
            PopupTutorialPickItem.Instance.BtnAbilityOk.interactable = false;
        }
    }

    public void ChangeChoose(bool isChoose)
    {
        if (isChoose)
        {
            Img_IconEquip.gameObject.SetActive(true);
        }
        else
        {
            Img_IconEquip.gameObject.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        tapHold = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        tapHold = false;
        tapHoldTime = 0f;
        ShowPopupInfo(false);
    }
}

public class TutorialConstant
{
    public static string TUT_DEFAULT_NAME = "Unnamed Fighter";
    public static float TUT_PERCENT_HP_RECEIVE = 0.1f;
    public static int TUT_HP_ENEMY = 90;
}
