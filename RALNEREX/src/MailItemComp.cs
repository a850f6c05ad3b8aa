/*
 * One mail row in the inbox with reward icons, a claim button and clan-invitation buttons. The
 * owning list passes in the ids and subscribes to the Action callbacks. Claiming sends a server
 * request and, on success, calls OnClaimSuccess and shows the chest popup. Accepting or refusing
 * an invitation sends a request, then removes the inbox entry, hides the row and raises the
 * callback right away, without waiting for the reply.
 */
using System;
using I2.Loc;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class MailItemComp : MonoBehaviour
{
    public GameObject readGO;

    public GameObject receiveGO;

    public GameObject rewardContent;

    public ItemRewardComp rewardPrefab;

    public Text lbTitle;

    public Text lbShortMessage;

    public Text lbTime;

    public Text lbLevel;

    public Text lbNickName;

    public Text lbClanName;

    public Image icon;

    [HideInInspector]
    public int id;

    [HideInInspector]
    public string groupId;

    [HideInInspector]
    public string itemInstanceId;

    [HideInInspector]
    public string content;

    /// <summary>
    /// Each callback is invoked with this row and is skipped when null.
    /// </summary>
    public Action<MailItemComp> OnClickedButton;

    public Action<MailItemComp> OnClaimSuccess;

    public Action<MailItemComp> OnRefuseInvitation;

    public Action<MailItemComp> OnAcceptInvitation;

    /// <summary>
    /// Builds one reward entry for each of gold, gem and material that is above zero, after
    /// clearing earlier entries. The container is shown even if no entry was made.
    /// </summary>
    public void LoadItemRewardComp(ConfigLeagueMatchRecord.RewardDataDeserialize dataReward)
    {
        SGGameObjectUtils.ClearAllChild(rewardContent);
        if (dataReward.gold > 0)
        {
            SetItemReward(dataReward.gold, SGResourceManager.GetCommonIcon("sp_gold"), SGResourceManager.GetCommonIcon("gold_bgd"));
        }
        if (dataReward.gem > 0)
        {
            SetItemReward(dataReward.gem, SGResourceManager.GetCommonIcon("sp_gem"), SGResourceManager.GetCommonIcon("gem_bgd"));
        }
        if (dataReward.material > 0)
        {
            SetItemReward(dataReward.material, SGResourceManager.GetCommonIcon("sp_material1"), SGResourceManager.GetCommonIcon("material1_bgd"));
        }
        rewardContent.SetActive(value: true);
    }

    private void SetItemReward(int value, Sprite _icon, Sprite imgBG)
    {
        GameObject rewardItem = SGGameObjectUtils.LoadGameObject(rewardContent.transform, rewardPrefab.gameObject);
        ItemRewardComp rewardComp = rewardItem.GetComponent<ItemRewardComp>();
        // Shows the amount with an "x" prefix; for example, 50 gold becomes "x50".
        rewardComp.lbNumReward.text = $"x{value}";
        rewardComp.img_icon.sprite = _icon;
        rewardComp.img_background.sprite = imgBG;
        rewardItem.SetActive(value: true);
    }

    public void OnClickedRead()
    {
        SfxController.Sound.MenuBtnTap();
        if (OnClickedButton != null)
        {
            OnClickedButton(this);
        }
    }

    public void OnClickedReceive()
    {
        SfxController.Sound.MenuBtnTap();
        ManualSingletonMono<SGUNet>.Instance.Request(new ClaimGiftBoxRequest(itemInstanceId), delegate (ClaimGiftBoxResponse res, SGURequestUnit.State state, SGURequestUnit unit)
        {
            // Responses that never reach Completed are ignored silently; completed ones with an
            // error code go to the shared error handler.
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    // OnClaimSuccess runs before the chest popup, and it runs even when the
                    // response has no chest content.
                    if (OnClaimSuccess != null)
                    {
                        OnClaimSuccess(this);
                    }
                    if (res.chestContent != null)
                    {
                        ChestRewardInfo info = new ChestRewardInfo
                        {
                            goldReward = res.chestContent.goldReward,
                            items = res.chestContent.itemsReward,
                            itemsRewardExp = res.chestContent.itemsExp,
                            chestType = (ChestType)res.chestType
                        };
                        UIManager.ShowDialog(UIDialogName.PopupOpenChest, info);
                    }
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
        });
    }

    public void OnClickedAccept()
    {
        SfxController.Sound.MenuBtnTap();
        ManualSingletonMono<SGUNet>.Instance.Request(new InvitationClanRequest(ClanAction.ACCEPT, groupId, SGPlayersManager.PlayerMe.PlayFabId), delegate (InvitationClanResponse res, SGURequestUnit.State state, SGURequestUnit unit)
        {
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    Debug.Log("Joined Clan roi ne");
                    UIManager.ShowMessage("You had joined clan", "Congratulation");
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
        });
        // The inbox entry is removed and the row hidden without waiting for the reply, so a later
        // error only shows through the error handler.
        SGPlayersManager.PlayerMe.RemoveInboxById(id);
        base.gameObject.SetActive(value: false);
        if (OnAcceptInvitation != null)
        {
            OnAcceptInvitation(this);
        }
    }

    public void OnClickedRefuse()
    {
        SfxController.Sound.MenuBtnTap();
        ManualSingletonMono<SGUNet>.Instance.Request(new InvitationClanRequest(ClanAction.REFUSE, groupId, SGPlayersManager.PlayerMe.PlayFabId), delegate (InvitationClanResponse res, SGURequestUnit.State state, SGURequestUnit unit)
        {
            if (state == SGURequestUnit.State.Completed)
            {
                if (res.ErrorCode == ErrorCode.OK)
                {
                    Debug.Log("Refuse roi ne");
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
        });
        // As with accept, the entry is removed right away, whatever the server replies.
        SGPlayersManager.PlayerMe.RemoveInboxById(id);
        base.gameObject.SetActive(value: false);
        if (OnRefuseInvitation != null)
        {
            OnRefuseInvitation(this);
        }
    }
}
