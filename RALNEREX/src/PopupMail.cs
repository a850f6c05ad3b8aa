/*
 * Drives a three-tab mail popup with the player's inbox, gift box and news, each listed in a
 * content object whose child rows are reused by index, cloned from a hidden template when there
 * are too few and hidden when there are too many. Each ForceLoad method first redraws from cached
 * data on SGPlayersManager.PlayerMe or ADDataManager, then queries PlayFab or the news source and
 * redraws again on success. Rows report clicks, claims and invitation answers back through
 * MailItemComp events, which are rewired on every redraw. A shared detail panel shows one inbox or
 * news message and reports deletes back here.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.Json;

public class PopupMail : UIDialog
{
    public GameObject inboxUI;
    /// <summary>
    /// Content holders whose children are the list rows; each child is read with
    /// GetComponent&lt;MailItemComp&gt; by index and used without a null check, so every child must
    /// carry that component.
    /// </summary>
    public GameObject inboxContent;
    public GameObject giftboxUI;
    public GameObject giftboxContent;
    public GameObject newsUI;
    public GameObject newsContent;
    /// <summary>
    /// Shared detail panel for inbox and news messages; its delete action raises OnDeleteInbox with
    /// the mail id stored in it.
    /// </summary>
    public InboxContentComp popupInboxContent;
    /// <summary>
    /// Templates for new rows: itemPrefab clones serve plain mail, gifts and news, while clanPrefab
    /// clones are made for clan invitations.
    /// </summary>
    public MailItemComp itemPrefab;
    public MailItemComp clanPrefab;
    public Toggle toggleInbox;
    public Toggle toggleGiftbox;
    public Toggle toggleNews;
    /// <summary>
    /// Counter labels, each written as a localized caption, a colon and a number.
    /// </summary>
    public Text lbTotalMail;
    public Text lbTotalGift;
    public Text lbTotalNews;
    /// <summary>
    /// Shown only while the cached inbox holds at least one message.
    /// </summary>
    public Button btnDeleteAll;
    public Button btnClaimAll;
    // Records which template each inbox row was cloned from (true for the clan template).
    private readonly Dictionary<MailItemComp, bool> inboxRowIsClan = new Dictionary<MailItemComp, bool>();

    public override void Init()
    {
        base.Init();
        // Templates stay inactive so only their clones appear in the lists; clones are switched on
        // as they are filled.
        itemPrefab.gameObject.SetActive(false);
        clanPrefab.gameObject.SetActive(false);
        // Subscribed here and never removed, so a second Init call would run OnDeleteInbox twice
        // per delete.
        popupInboxContent.OnDeleteInbox += OnDeleteInbox;
    }

    private void OnEnable()
    {
        // Every time the popup is enabled, all three tabs are redrawn from cache and then
        // refreshed from their sources.
        ForceLoadGiftBox();
        ForceLoadInbox();
        ForceLoadNews();
    }

    public override void Shown()
    {
        base.Shown();
        // The main menu's top renders are hidden while the popup is shown and restored in Hidden;
        // the null checks let the popup work without a main menu.
        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ActiveTopRenders(false);
        }
        // Each showing starts on the list with the detail panel closed.
        popupInboxContent.gameObject.SetActive(false);

    }

    public override void Hidden()
    {
        base.Hidden();
        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ActiveTopRenders(true);
        }
    }

    public override void OnEscapePress()
    {
        // Escape first closes an open message; only a press with the panel closed reaches the base
        // dialog handling.
        if (popupInboxContent.gameObject.activeSelf)
        {
            popupInboxContent.gameObject.SetActive(false);
        }
        else
        {
            base.OnEscapePress();
        }
    }

    public void OnClickedDeleteAllInbox()
    {
        SfxController.Sound.MenuBtnTap();
        // Nothing changes unless the answer is Yes.
        UIManager.ShowMessage("Do you want to clear the inbox?", "Warning", MessageBox.Buttons.YesNo, cb =>
        {
            if (cb == MessageBox.DialogResult.Yes)
            {
                SfxController.Sound.BtnConfirm();
                var data = new Dictionary<string, string>();
                // The local list is emptied before the request, so the serialized Inbox value sent
                // to PlayFab is the empty inbox; if the request fails the cache stays empty while
                // the old rows stay on screen.
                SGPlayersManager.PlayerMe.inbox.listInboxes.Clear();
                data["Inbox"] = JsonWrapper.SerializeObject(SGPlayersManager.PlayerMe.inbox);
                var request = new UpdateUserDataRequest();
                request.Data = data;
                PlayFabClientAPI.UpdateUserData(request, res =>
                {
                    // Rows are cleared and the counter zeroed only after the server accepts the
                    // write.
                    SGGameObjectUtils.ClearAllChild(inboxContent, false);
                    lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
                }, err =>
                {
                    Debug.LogError(err.GenerateErrorReport());
                });
            }
            // The callback returns true for both answers.
            return true;
        });
    }
    
    public void OnClickedClaimAll()
    {
        // Plays the tap sound only; nothing is claimed here.
        SfxController.Sound.MenuBtnTap();
    }

    void OnReadMail(MailItemComp itemComp)
    {
        // The panel shows the full content rather than the truncated short message, and keeps the
        // id so its delete button can report which mail to remove.
        popupInboxContent.lbTitle.text = itemComp.lbTitle.text;
        popupInboxContent.lbContent.text = itemComp.content;
        popupInboxContent.id = itemComp.id;
        popupInboxContent.btnDelete.SetActive(true);
        popupInboxContent.gameObject.SetActive(true);

    }

    void OnReadNews(MailItemComp itemComp)
    {
        popupInboxContent.lbTitle.text = itemComp.lbTitle.text;
        popupInboxContent.lbContent.text = itemComp.content;
        // News cannot be deleted from the panel, so the delete button is hidden and the panel id
        // is left as it was.
        popupInboxContent.btnDelete.SetActive(false);
        popupInboxContent.gameObject.SetActive(true);

    }

    void OnRefuseInvitation(MailItemComp itemComp)
    {
        // Only the counter is refreshed, from whatever the inbox list holds now; the row itself is
        // not hidden here.
        lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, SGPlayersManager.PlayerMe.inbox.listInboxes.Count);
    }

    void OnAcceptInvitation(MailItemComp itemComp)
    {
        // Same as the refusal handler: only the counter changes.
        lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, SGPlayersManager.PlayerMe.inbox.listInboxes.Count);
    }

    void OnClaimItemSuccess(MailItemComp itemComp)
    {
        // The claimed row is hidden rather than removed; the counter reads the giftbox count,
        // which leaves out daily and weekly reward rows.
        itemComp.gameObject.SetActive(false);
        lbTotalGift.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_GIFT, SGPlayersManager.PlayerMe.giftboxes.Count);
    }

    void OnClaimRewardsSuccess(MailItemComp itemComp)
    {
        itemComp.gameObject.SetActive(false);
        lbTotalGift.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_GIFT, SGPlayersManager.PlayerMe.giftboxes.Count);
        // League reward claims also show a success message, which plain gift claims don't.
        UIManager.ShowMessage("Reward Success", "Congratulation");
    }

    void OnDeleteInbox(int id)
    {
        // Hides the first row whose id matches and stops; the cached inbox list and the counter
        // are not touched, and an unknown id hides nothing.
        for (int i = 0; i < inboxContent.transform.childCount;i++ )
        {
            if (inboxContent.transform.GetChild(i).GetComponent<MailItemComp>().id == id)
            {
                inboxContent.transform.GetChild(i).gameObject.SetActive(false);
                return;
            }
        }
    }

    public void LoadInbox()
    {
        // A toggle's handler fires when it turns off as well as on, so only the tab being switched
        // on plays the sound and reloads.
        if (toggleInbox.isOn)
        {
            SfxController.Sound.TapSwitch();
            ForceLoadInbox();
        }
    }

    public void ForceLoadInbox()
    {
        // Draw the cached inbox right away, before the server answers.
        LoadInboxComponent();
        var keys = new List<string>();
        keys.Add("Inbox");
        // Requests only the Inbox key of the current player's user data.
        PlayFabClientAPI.GetUserData(new GetUserDataRequest {PlayFabId = SGPlayersManager.PlayerMe.PlayFabId, Keys = keys}, res =>
        {
            if (res.Data != null && res.Data.ContainsKey("Inbox"))
            {
                var jsonInbox = res.Data["Inbox"].Value;
                // An empty stored value keeps the cached inbox, which is then redrawn as it was.
                if (!string.IsNullOrEmpty(jsonInbox))
                {
                    SGPlayersManager.PlayerMe.inbox = JsonWrapper.DeserializeObject<PFInbox>(jsonInbox);
                }
                LoadInboxComponent();
            }
            else
            {
                // With no Inbox key the counter shows zero, but rows drawn from the cache above
                // stay visible.
                lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
            }
        }, err =>
        {
            // On failure the counter is zeroed and the error logged; cached rows stay visible.
            lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
            Debug.LogError(err.GenerateErrorReport());
        });
    }

    /// <summary>
    /// A reused row is replaced by a fresh clone when it came from the other template, so clan
    /// invitations and plain mail each keep their own row layout when types change order.
    /// </summary>
    void LoadInboxComponent()
    {
        // A null inbox, a null list and an empty list all count as empty: every row is hidden, not
        // destroyed, so it can be reused later.
        if (SGPlayersManager.PlayerMe.inbox == null || SGPlayersManager.PlayerMe.inbox.listInboxes == null || SGPlayersManager.PlayerMe.inbox.listInboxes.Count <= 0)
        {
            lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
            SGGameObjectUtils.SetActiveAllChild(inboxContent, false);
            btnDeleteAll.gameObject.SetActive(false);
        }
        else
        {
            btnDeleteAll.gameObject.SetActive(true);
            // index is both the message position and the row position, so rows match messages one
            // to one in list order.
            int index = 0;
            foreach (var msg in SGPlayersManager.PlayerMe.inbox.listInboxes)
            {
                MailItemComp itemComp = null;
                if (index < inboxContent.transform.childCount)
                {
                    itemComp = inboxContent.transform.GetChild(index).GetComponent<MailItemComp>();
                    // Rows with no entry in inboxRowIsClan are reused whatever template they came
                    // from; only a recorded mismatch is rebuilt.
                    bool isClan = msg.t == (int) MailType.CLAN_INVITATION;
                    bool rowIsClan;
                    if (inboxRowIsClan.TryGetValue(itemComp, out rowIsClan) && rowIsClan != isClan)
                    {
                        inboxRowIsClan.Remove(itemComp);
                        var oldRow = itemComp.gameObject;
                        // Destroy takes effect only at the end of the frame, so the row is
                        // detached first; otherwise it would still count in childCount, and the
                        // new clone's sibling index and later GetChild calls would be off by one.
                        oldRow.transform.SetParent(null, false);
                        Destroy(oldRow);
                        var newRow = SGGameObjectUtils.LoadGameObject(inboxContent.transform, isClan ? clanPrefab.gameObject : itemPrefab.gameObject);
                        // The clone is added under the content and then moved to the freed
                        // position, keeping row order equal to message order.
                        newRow.transform.SetSiblingIndex(index);
                        itemComp = newRow.GetComponent<MailItemComp>();
                        inboxRowIsClan[itemComp] = isClan;
                    }
                }
                else
                {
                    GameObject obj = null;
                    if (msg.t == (int) MailType.CLAN_INVITATION)
                    {
                        obj = SGGameObjectUtils.LoadGameObject(inboxContent.transform, clanPrefab.gameObject);
                    }
                    else
                    {
                        obj = SGGameObjectUtils.LoadGameObject(inboxContent.transform, itemPrefab.gameObject);
                    }
                    itemComp = obj.GetComponent<MailItemComp>();
                    // Every new clone is recorded with its template so the next redraw can detect
                    // a type change.
                    inboxRowIsClan[itemComp] = msg.t == (int) MailType.CLAN_INVITATION;
                }
                itemComp.id = msg.id;
                itemComp.lbTitle.text = msg.mt;
                // Example: if the limit were 20, a 50-character message shows its first 20
                // characters, trimmed of outer spaces, followed by three dots; a message of 20
                // characters or fewer is shown whole.
                itemComp.lbShortMessage.text = msg.mc.Length > GameConst.MAX_LENGTH_SHORT_MESSAGE
                    ? msg.mc.Substring(0, GameConst.MAX_LENGTH_SHORT_MESSAGE).Trim() + "..."
                    : msg.mc;
                itemComp.content = msg.mc;
                // The send time is parsed from text, and DateTime.Parse throws on a value it
                // cannot read; a non-positive span shows the just-now label, otherwise the
                // formatted span plus the ago suffix.
                var totalSeconds = Utils.GetTimeSpanByTotalSeconds(DateTime.Parse(msg.dt), GlobalTimer.curTimeSinceLogin);
                itemComp.lbTime.text = totalSeconds <= 0?ScriptLocalization.UI_JUST_NOW:Utils.GetStringTimeByTotalSeconds(totalSeconds,true) + ScriptLocalization.UI_AGO;

                if (msg.t == (int)MailType.CLAN_INVITATION)
                {
                    // For invitations the content field holds JSON; when it parses, the labels are
                    // replaced by the inviter's nickname, level and clan name, and the group id is
                    // kept on the row, otherwise the title and truncated text set above remain.
                    var clanData = msg.mc;
                    Debug.Log(clanData);
                    if (!string.IsNullOrEmpty(clanData))
                    {
                        var invitation = JsonWrapper.DeserializeObject<PFClanInvitationMessage>(clanData);
                        if (invitation != null)
                        {                            
                            itemComp.groupId = invitation.gId;
                            itemComp.lbNickName.text = invitation.nn;
                            itemComp.lbLevel.text = invitation.lv.ToString();
                            itemComp.lbClanName.text = invitation.cn;
                            itemComp.lbShortMessage.text = invitation.nn;
                        }
                    }
                    // Remove then add, so a reused row keeps exactly one subscription instead of
                    // gaining another on every redraw.
                    itemComp.OnAcceptInvitation -= OnAcceptInvitation;
                    itemComp.OnAcceptInvitation += OnAcceptInvitation;
                    itemComp.OnRefuseInvitation -= OnRefuseInvitation;
                    itemComp.OnRefuseInvitation += OnRefuseInvitation;
                }
                else if (msg.t == (int)MailType.CLAN_MESSAGE)
                {
                    if (SGPlayersManager.PlayerMe.joinedClan)
                    {
                        // Clan messages use the player's current clan badge; if no badge config is
                        // found, the icon keeps whatever sprite the row already had.
                        var remoteBadge = SGConfigManager.configBadge.GetConfigById(ADDataManager.myClanInfo.lg);
                        if (remoteBadge != null)
                        {
                            itemComp.icon.sprite = SGResourceManager.GetBadgeIcon(remoteBadge.icon);
                        }
                    }
                    else
                    {
                        itemComp.icon.sprite = SGResourceManager.GetCommonIcon("sp_clan");
                    }

                    // Clan messages and plain mail open the detail panel on click; the invitation
                    // branch wires only the accept and refuse events.
                    itemComp.OnClickedButton -= OnReadMail;
                    itemComp.OnClickedButton += OnReadMail;
                }
                else
                {
                    itemComp.icon.sprite = SGResourceManager.GetCommonIcon("sp_mail");
                    itemComp.OnClickedButton -= OnReadMail;
                    itemComp.OnClickedButton += OnReadMail;
                }

                itemComp.gameObject.SetActive(true);

                index++;
            }
            lbTotalMail.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, SGPlayersManager.PlayerMe.inbox.listInboxes.Count);
            // Rows left over from a longer earlier list are hidden, not destroyed.
            for (int i = index; i < inboxContent.transform.childCount;i++ )
            {
                inboxContent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void LoadGiftbox()
    {
        if (toggleGiftbox.isOn)
        {
            SfxController.Sound.TapSwitch();
            ForceLoadGiftBox();
        }
    }

    public void ForceLoadGiftBox()
    {
        // Draw the cached gifts first, then fetch the whole inventory.
        LoadGiftboxesComponent();
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), res =>
        {
            // The cache is cleared before refilling, so gifts no longer in the inventory drop out
            // of the list.
            SGPlayersManager.PlayerMe.giftboxes.Clear();
            // FindAll returns an empty list rather than null when nothing matches. Items without an
            // ItemClass are skipped.
            var gifts = res.Inventory.FindAll(r => "GiftBox".Equals(r.ItemClass));
            if (gifts != null)
            {
                for (var i = 0; i < gifts.Count; i++)
                {
                    // Each GiftBox item is passed to ADDataManager.SetPlayerNewGiftbox; the redraw
                    // below then reads the giftboxes cache.
                    ADDataManager.SetPlayerNewGiftbox(gifts[i]);
                }
            }
            LoadGiftboxesComponent();
        }, err =>
        {
            // On failure only the error is logged, and the rows drawn from the cache stay.
            Debug.LogError(err.GenerateErrorReport());
        });
    }

    void LoadGiftboxesComponent()
    {
        // The tab counts as empty only when gifts, daily rewards and weekly rewards are all empty.
        if (SGPlayersManager.PlayerMe.giftboxes.Count <= 0 && SGPlayersManager.PlayerMe.Inventory.dailyRewards.Count <= 0 && SGPlayersManager.PlayerMe.Inventory.weeklyRewards.Count <= 0)
        {
            lbTotalGift.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_GIFT, 0);
            SGGameObjectUtils.SetActiveAllChild(giftboxContent, false);
        }
        else
        {
            // One index runs through all three sections, so gift rows come first, then daily
            // reward rows, then weekly ones, all from the same row pool.
            int index = 0;
            foreach (var gift in SGPlayersManager.PlayerMe.giftboxes)
            {
                MailItemComp itemComp = null;
                if (index < giftboxContent.transform.childCount)
                {
                    itemComp = giftboxContent.transform.GetChild(index).GetComponent<MailItemComp>();
                }
                else
                {
                    var obj = SGGameObjectUtils.LoadGameObject(giftboxContent.transform, itemPrefab.gameObject);
                    itemComp = obj.GetComponent<MailItemComp>();
                }
                itemComp.itemInstanceId = gift.Key;
                itemComp.lbTitle.text = gift.Value.title;
                itemComp.lbShortMessage.text = gift.Value.description;
                // Arguments run from now to the expiry, so this is the time left; the receive
                // button shows only while it is positive, and an expired gift reads as out of
                // date.
                var totalSeconds = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.curTimeSinceLogin, gift.Value.timeExpired);
                itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_OUT_OF_DATE : Utils.GetStringTimeByTotalSeconds(totalSeconds, true) + ScriptLocalization.UI_LEFT;
                itemComp.icon.sprite = SGResourceManager.GetCommonIcon("sp_mail");
                // A pooled row may have served another section before, so both claim handlers are
                // removed before this section's handler is added once.
                itemComp.OnClaimSuccess -= OnClaimItemSuccess;
                itemComp.OnClaimSuccess -= OnClaimRewardsSuccess;
                itemComp.OnClaimSuccess += OnClaimItemSuccess;
                itemComp.receiveGO.SetActive(totalSeconds > 0);
                itemComp.readGO.SetActive(false);

                itemComp.gameObject.SetActive(true);

                index++;
            }

            foreach (var rw in SGPlayersManager.PlayerMe.Inventory.dailyRewards)
            {
                MailItemComp itemComp = null;
                if (index < giftboxContent.transform.childCount)
                {
                    itemComp = giftboxContent.transform.GetChild(index).GetComponent<MailItemComp>();
                }
                else
                {
                    var obj = SGGameObjectUtils.LoadGameObject(giftboxContent.transform, itemPrefab.gameObject);
                    itemComp = obj.GetComponent<MailItemComp>();
                }
                itemComp.itemInstanceId = rw.Key.ItemInstanceId;
                // The dictionary value is a rank, used to look up the league config that holds the
                // reward data and rank icon.
                var rank = rw.Value;
                ConfigLeagueMatchRecord config = SGConfigManager.configLeagueMatch.GetConfigByRank(rank);
                // With no config for the rank the row is neither filled nor activated, yet index
                // still advances, so a reused row keeps its earlier content and visibility and the
                // counter still counts it.
                if (config != null)
                {
                    itemComp.lbTitle.text = ScriptLocalization.UI_DAILY_LEAGUE_REWARD;
                    itemComp.lbShortMessage.text = string.Format(ScriptLocalization.UI_PROMOTION_CONGRATULATIONS,
                        ADUtils.GetRankNameLocalize(rank));
                    itemComp.LoadItemRewardComp(config.dailyRewardDataDeserialize);
                    var totalSeconds =
                        Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, rw.Key.Expiration.GetValueOrDefault());
                    itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_OUT_OF_DATE : Utils.GetStringTimeByTotalSeconds(totalSeconds,true)+ ScriptLocalization.UI_LEFT;
                    itemComp.icon.sprite = SGResourceManager.GetRankIcon(config.iconRank);
                    itemComp.OnClaimSuccess -= OnClaimItemSuccess;
                    itemComp.OnClaimSuccess -= OnClaimRewardsSuccess;
                    // League rewards use the handler that also shows the success message.
                    itemComp.OnClaimSuccess += OnClaimRewardsSuccess;
                    itemComp.receiveGO.SetActive(totalSeconds > 0);
                    itemComp.readGO.SetActive(false);

                    itemComp.gameObject.SetActive(true);
                }
                index++;
            }
            
            // Weekly rewards follow the daily flow, with the weekly title and weekly reward data.
            foreach (var rw in SGPlayersManager.PlayerMe.Inventory.weeklyRewards)
            {
                MailItemComp itemComp = null;
                if (index < giftboxContent.transform.childCount)
                {
                    itemComp = giftboxContent.transform.GetChild(index).GetComponent<MailItemComp>();
                }
                else
                {
                    var obj = SGGameObjectUtils.LoadGameObject(giftboxContent.transform, itemPrefab.gameObject);
                    itemComp = obj.GetComponent<MailItemComp>();
                }
                itemComp.itemInstanceId = rw.Key.ItemInstanceId;
                var rank = rw.Value;
                ConfigLeagueMatchRecord config = SGConfigManager.configLeagueMatch.GetConfigByRank(rank);
                if (config != null)
                {
                    itemComp.lbTitle.text = ScriptLocalization.UI_WEEKLY_LEAGUE_REWARD;
                    itemComp.lbShortMessage.text = string.Format(ScriptLocalization.UI_PROMOTION_CONGRATULATIONS,
                        ADUtils.GetRankNameLocalize(rank));
                    itemComp.LoadItemRewardComp(config.weeklyRewardDataDeserialize);
                    var totalSeconds =
                        Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, rw.Key.Expiration.GetValueOrDefault());
                    itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_OUT_OF_DATE : Utils.GetStringTimeByTotalSeconds(totalSeconds,true)+ ScriptLocalization.UI_LEFT;
                    itemComp.icon.sprite = SGResourceManager.GetRankIcon(config.iconRank);
                    itemComp.OnClaimSuccess -= OnClaimItemSuccess;
                    itemComp.OnClaimSuccess -= OnClaimRewardsSuccess;
                    itemComp.OnClaimSuccess += OnClaimRewardsSuccess;
                    itemComp.receiveGO.SetActive(totalSeconds > 0);
                    itemComp.readGO.SetActive(false);

                    itemComp.gameObject.SetActive(true);
                }
                index++;
            }

            // The counter is the number of entries walked: gifts plus daily plus weekly, including
            // any skipped for a missing config.
            lbTotalGift.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_GIFT, index);
            for (int i = index; i < giftboxContent.transform.childCount; i++)
            {
                giftboxContent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void LoadNews()
    {
        if (toggleNews.isOn)
        {
            SfxController.Sound.TapSwitch();
            ForceLoadNews();
        }
    }

    public void ForceLoadNews()
    {
        // Cached news first; the success callback redraws from ADDataManager.news and does not
        // read its own argument.
        LoadNewsComponent();
        ADDataManager.GetTitleNews(res =>
        {
            LoadNewsComponent();
        }, err =>
        {
            // On failure the counter reads zero while cached rows stay visible; the news counter
            // uses the mail caption.
            lbTotalNews.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
        });
    }

    void LoadNewsComponent()
    {
        // Same pooled-row scheme as the inbox, but every row comes from the plain template.
        if (ADDataManager.news == null || ADDataManager.news.Count <= 0)
        {
            lbTotalNews.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, 0);
            SGGameObjectUtils.SetActiveAllChild(newsContent, false);
        }
        else
        {
            int index = 0;
            foreach (var msg in ADDataManager.news)
            {
                MailItemComp itemComp = null;
                if (index < newsContent.transform.childCount)
                {
                    itemComp = newsContent.transform.GetChild(index).GetComponent<MailItemComp>();
                }
                else
                {
                    var obj = SGGameObjectUtils.LoadGameObject(newsContent.transform, itemPrefab.gameObject);
                    itemComp = obj.GetComponent<MailItemComp>();
                }
                itemComp.lbTitle.text = msg.Title;
                // Truncated the same way as inbox messages, while the full body is kept for the
                // detail panel.
                itemComp.lbShortMessage.text = msg.Body.Length > GameConst.MAX_LENGTH_SHORT_MESSAGE
                    ? msg.Body.Substring(0, GameConst.MAX_LENGTH_SHORT_MESSAGE).Trim() + "..."
                    : msg.Body;
                itemComp.content = msg.Body;
                // Age runs from the news timestamp to the login timer, as for inbox mail.
                var totalSeconds = Utils.GetTimeSpanByTotalSeconds(msg.Timestamp, GlobalTimer.curTimeSinceLogin);
                itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_JUST_NOW : Utils.GetStringTimeByTotalSeconds(totalSeconds,true) + ScriptLocalization.UI_AGO;
                itemComp.icon.sprite = SGResourceManager.GetCommonIcon("sp_mail");
                // News rows open the detail panel with its delete button hidden.
                itemComp.OnClickedButton -= OnReadNews;
                itemComp.OnClickedButton += OnReadNews;
                itemComp.gameObject.SetActive(true);

                index++;
            }
            lbTotalNews.text = string.Format("{0}: {1}", ScriptLocalization.UI_RECEIVE_MAIL, ADDataManager.news.Count);
            // Surplus rows are hidden so they can be reused on the next redraw.
            for (int i = index; i < newsContent.transform.childCount; i++)
            {
                newsContent.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
