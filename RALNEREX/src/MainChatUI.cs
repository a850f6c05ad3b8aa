/*
 * Drives a chat panel with a global tab and a clan tab. Each tab is a scroll view whose child rows
 * are reused by index and filled from log data. Awake subscribes to network message events, the
 * donation-request timer and UI touches, and OnDestroy removes those subscriptions. Enabling the
 * panel or switching tabs rebuilds rows from the stored logs, fetching them first when absent, and
 * incoming messages append rows at the end. Tapping a row selects it and places a profile popup at
 * the touch height. Clan rows holding a donation request host a donate control, and its results
 * hide or refresh matching rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RALNEREX.UnityNetwork;
using I2.Loc;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

public class MainChatUI : ManualSingletonMono<MainChatUI>
{
	[Header("=============GLOBAL=============")]
	//GLOBAL CHAT
	public LineChatItemComp lineGlobalChatPrefab;
	public GameObject globalChatContent;
	public GameObject popupGlobalProfile;
	public InputField chatInput;
	public Toggle toggleGlobal;
	public ScrollRect globalScrollRect;
	public Text lbViewOrInvite;

	[Header("=============CLAN=============")]
	//CLAN CHAT
	public LineChatItemComp lineClanChatPrefab;
	public GameObject popupClanProfile;
	public GameObject popupDonateInfo;
	public GameObject clanChatContent;
	public GameObject notiRequiredJoinClan;
	public ScrollRect clanScrollRect;
	public InputField clanInput;
	public Toggle toggleClan;

	public GameObject offPanelBoard;
	public ButtonInteractable btnViewClanOrInvite;
	public ButtonInteractable btnRequestDonate;
	public Text lbTimeLeftRequestDonate;
	public Text lbUserDonation;
	public Text lbUserTimeResetDonation;

	public Image imgRequestDonate;
	public Sprite spriteDonateNormal;
	public Sprite spriteDonateEpic;

	[Header("========CHAT TEXT COLOR========")]
	public Color chatTextColor;
	public Color memberJoinedTextColor;
	public Color memberLeftOrKickedTextColor;
	public Color memberPromotedTextColor;
	public Color memberDemotedTextColor;

	/// <summary>
	/// Set once InitGlobalChatUI has built rows from a non-null global log. Until then, public and
	/// private message events are ignored.
	/// </summary>
	private bool initializedUI = false;
	/// <summary>
	/// The row whose profile popup is open, or null when none is. OnDeselectLineComp clears it.
	/// </summary>
	private LineChatItemComp selectedLineComp;

	public override void Awake()
	{
		base.Awake();
		SGUNet.Instance.OnReceivedPublicMessage += OnPublicMessage;
		SGUNet.Instance.OnReceivedPrivateMessage += OnPrivateMessage;
		SGUNet.Instance.OnReceivedClanMessage += OnClanMessage;
		GlobalTimer.timeRequestDonateLeftChanged += OnTimeRequestDonateChanged;
		// Runs once right away so the countdown label and request button match the current timer
		// before its first change event.
		OnTimeRequestDonateChanged(GlobalTimer.timeRequestDonateLeft);
		UIManager.OnTouchUI += OnTouchUI;
		// Deactivates the global row template. AddGlobalChatGameObject activates each row it
		// fills.
		lineGlobalChatPrefab.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		if (toggleGlobal.isOn)
		{
			// Rows are built directly only when the global log is ready and this panel has not
			// built them yet. In every other case, including each re-enable after the first build,
			// the log is fetched again. The callback then rebuilds the rows and scrolls to the
			// bottom after 0.1 s.
			if (SGUNet.globalChatInitialized && !initializedUI)
			{
				InitGlobalChatUI();
			}
			else
			{
				ADDataManager.GetGlobalChatContent(() =>
				{
					InitGlobalChatUI();
					ScrollToEndWithDelay(0.1f);
				});
			}

			notiRequiredJoinClan.SetActive(false);
		}
		else if (toggleClan.isOn)
		{
			// On the clan tab, the join-clan notice shows only when the player has no clan, and in
			// that case every clan row is hidden.
			notiRequiredJoinClan.SetActive(!SGPlayersManager.PlayerMe.joinedClan);

			if (!SGPlayersManager.PlayerMe.joinedClan)
			{
				SGGameObjectUtils.SetActiveAllChild(clanChatContent, false);
			}
			else if (ADDataManager.myClanLogChat == null)
			{
				Debug.Log("Request get clan chat ne");
				// The callback renders from ADDataManager.myClanLogChat, not from res, and
				// LoadClanChatUI reads logs.Count without a null check.
				SGUNet.instance.Request<GetClanChatResponse>(new GetClanChatRequest(), (res, state, unit) =>
				{
					if (state == SGURequestUnit.State.Completed && res.ErrorCode == ErrorCode.OK)
					{
						Debug.Log("Done");
						LoadClanChatUI(ADDataManager.myClanLogChat);
					}
				});
			}
			else
			{
				LoadClanChatUI(ADDataManager.myClanLogChat);
			}
		}
		// Runs immediately, so it happens before any asynchronous rebuild above completes.
		ScrollToEnd();
	}

	void OnDisable()
	{
		// Cancels pending delayed scrolls. OnDeselectLineComp closes both profile popups and
		// accepts a null selection.
		StopAllCoroutines();
		OnDeselectLineComp(selectedLineComp);
	}
	protected override void OnDestroy()
	{
		base.OnDestroy();

		// Unsubscribes only while the network singleton still exists.
		if (SGUNet.instance == null)
			return;
		SGUNet.Instance.OnReceivedPublicMessage -= OnPublicMessage;
		SGUNet.Instance.OnReceivedPrivateMessage -= OnPrivateMessage;
		SGUNet.Instance.OnReceivedClanMessage -= OnClanMessage;
		GlobalTimer.timeRequestDonateLeftChanged -= OnTimeRequestDonateChanged;

		UIManager.OnTouchUI -= OnTouchUI;
	}

	private void Update()
	{
		// Only the active tab's scroll view is checked. A velocity magnitude above 10 closes the
		// popup, since the popup was placed at the touch height and the content has moved.
		if (toggleClan.isOn)
		{
			if (clanScrollRect.velocity.magnitude > 10 && selectedLineComp != null)
				OnDeselectLineComp(selectedLineComp);
		}
		else
		{
			if (globalScrollRect.velocity.magnitude > 10 && selectedLineComp != null)
				OnDeselectLineComp(selectedLineComp);
		}
	}

	public void InitGlobalChatUI()
	{
		// Rows are reused by index: log i fills child i, and a child is created only when i is
		// past the existing count. Children beyond the log count are then deactivated. For
		// example, with 5 existing rows and 3 logs, rows 0 to 2 are refilled and rows 3 and 4 are
		// hidden. A null log returns without setting initializedUI.
		List<PFLogChatInfo> logs = SGUNet.Instance.globalLogChat.logs;
		if (logs == null)
			return;
		int k = 0;
		for (int i = 0; i < logs.Count; i++)
		{
			AddGlobalChatGameObject(i, logs[i]);
			k++;
		}
		for (int g = k; g < globalChatContent.transform.childCount; g++)
		{
			globalChatContent.transform.GetChild(g).gameObject.SetActive(false);
		}
		initializedUI = true;
	}

	void AddGlobalChatGameObject(int index, PFLogChatInfo content)
	{
		if (content == null)
			return;
		LineChatItemComp itemComp = null;
		// An index at or past childCount creates a new row under the content. OnPublicMessage
		// passes childCount, so live messages always append.
		if (index < globalChatContent.transform.childCount)
			itemComp = globalChatContent.transform.GetChild(index).GetComponent<LineChatItemComp>();
		else
		{
			var directorManager = SGGameObjectUtils.LoadGameObject(globalChatContent.transform, lineGlobalChatPrefab.gameObject, true);
			itemComp = directorManager.GetComponent<LineChatItemComp>();
		}
		itemComp.playFabId = content.s;
		itemComp.groupId = content.g;
		itemComp.groupName = content.cn;
		itemComp.lbMessage.text = content.m;
		itemComp.lbNickname.text = content.n;
		itemComp.lbClanName.text = content.cn;
		// The elapsed seconds are taken between the parsed timestamp and
		// GlobalTimer.curTimeSinceLogin. Zero or less shows the localized "just now"; otherwise
		// the formatted duration is followed by the "ago" suffix. DateTime.Parse throws on text it
		// cannot parse.
		int totalSeconds = Utils.GetTimeSpanByTotalSeconds(DateTime.Parse(content.t), GlobalTimer.curTimeSinceLogin);
		itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_JUST_NOW : Utils.GetStringTimeByTotalSeconds(totalSeconds, true) + ScriptLocalization.UI_AGO;
		itemComp.iconRank.sprite = SGResourceManager.LoadIconRankMini(content.r);
		// The clan icon shows only when the sender has a clan name, and its sprite comes from
		// content.lg.
		itemComp.iconClan.gameObject.SetActive(!string.IsNullOrEmpty(content.cn));
		if (!string.IsNullOrEmpty(content.cn))
			itemComp.iconClan.sprite = SGResourceManager.LoadIconClan(content.lg);
		itemComp.isGlobalChat = true;
		itemComp.panelClan.SetActive(true);
		itemComp.panelMemberType.SetActive(false);
		itemComp.gameObject.SetActive(true);

		// Removing before adding keeps exactly one handler on a reused row. With two handlers, a
		// single tap would select the row and then, with the same sender id, immediately deselect
		// it.
		itemComp.OnSelected -= OnSelectedLineComp;
		itemComp.OnSelected += OnSelectedLineComp;

		// Your own messages show "You" and scroll to the bottom. The coroutine starts only while
		// the panel is active, because Unity does not start coroutines on an inactive object.
		if (content.s.Equals(SGPlayersManager.PlayerMe.PlayFabId))
		{
			itemComp.lbNickname.text = "You";
			if (this.gameObject.activeSelf)
				StartCoroutine(ScrollToEndGlobal_Coroutine());
		}            
	}

	private IEnumerator ScrollToEndGlobal_Coroutine()
	{
		// Waits one frame so the new row is part of the layout, then sets normalized position 0,
		// which is the bottom.
		yield return null;
		globalScrollRect.verticalNormalizedPosition = 0;
	}

	void LoadClanChatUI(List<ClanChatInfo> logs)
	{
		// Uses the same reuse-by-index scheme as InitGlobalChatUI, and logs must be non-null. It
		// then refreshes the request button and label and picks the request sprite by whether
		// server time falls on a weekend.
		popupDonateInfo.SetActive(false);
		int k = 0;
		for (int i = 0; i < logs.Count; i++)
		{
			AddClanChatGameObject(i, logs[i]);
			k++;
		}

		for (int g = k; g < clanChatContent.transform.childCount; g++)
		{
			clanChatContent.transform.GetChild(g).gameObject.SetActive(false);
		}

		OnTimeRequestDonateChanged(GlobalTimer.timeRequestDonateLeft);

		bool isWeekend = ADSharedUtils.IsOnWeekend(GlobalTimer.timeServer);
		imgRequestDonate.sprite = isWeekend ? spriteDonateEpic : spriteDonateNormal;
	}

	public void AddClanChatGameObject(ClanChatInfo content)
	{
		// Appends a row after the last existing child.
		AddClanChatGameObject(clanChatContent.transform.childCount, content);
	}

	public void AddClanChatGameObject(int index, ClanChatInfo content)
	{
		LineChatItemComp itemComp = null;
		if (index < clanChatContent.transform.childCount)
			itemComp = clanChatContent.transform.GetChild(index).GetComponent<LineChatItemComp>();
		else
		{
			var directorManager = SGGameObjectUtils.LoadGameObject(clanChatContent.transform, lineClanChatPrefab.gameObject, true);
			itemComp = directorManager.GetComponent<LineChatItemComp>();
		}
		itemComp.playFabId = content.s;
		// Clan rows take their group id and name from the player's own clan, not from the message.
		itemComp.groupId = SGPlayersManager.PlayerMe.memberMeInfo.clanId;
		itemComp.groupName = SGPlayersManager.PlayerMe.memberMeInfo.cn;
		// The message text is colored by its system-message type; see GetSystemMessageFormat.
		itemComp.lbMessage.text = GetSystemMessageFormat(content.m, content.smt);
		itemComp.lbNickname.text = content.n;

		itemComp.lbMemberType.text = ADSharedUtils.GetNameMemberType((ClanMemberType)content.mt);
		int totalSeconds = Utils.GetTimeSpanByTotalSeconds(DateTime.Parse(content.t), GlobalTimer.curTimeSinceLogin);
		itemComp.lbTime.text = totalSeconds <= 0 ? ScriptLocalization.UI_JUST_NOW : Utils.GetStringTimeByTotalSeconds(totalSeconds, true) + ScriptLocalization.UI_AGO;
		itemComp.isGlobalChat = false;
		itemComp.gameObject.SetActive(true);

		itemComp.OnSelected -= OnSelectedLineComp;
		itemComp.OnSelected += OnSelectedLineComp;

		if (content.s.Equals(SGPlayersManager.PlayerMe.PlayFabId))
		{
			if (this.gameObject.activeSelf)
				StartCoroutine(ScrollToEndClan_Coroutine());
		}

		#region VIEW DONATE ABILITY CARD
		// Rows with donation data show the donation sub-objects and are 320 high; other rows are
		// 192. The donate handlers are removed first so a reused row does not accumulate them, and
		// they are re-added only for donation rows.
		bool hasDonate = !(content.dInfo == null);
		itemComp.abilityDonateGO.SetActive(hasDonate);
		itemComp.requestDonateGO.SetActive(hasDonate);
		itemComp.donateComp.OnDonate -= OnDonateAbility;
		itemComp.donateComp.OnViewInfo -= OnViewDonateInfo;

		RectTransform rtItemComp = itemComp.gameObject.AsRectTransform();
		Vector2 newSizeDelta = rtItemComp.sizeDelta;
		newSizeDelta.y = hasDonate ? 320 : 192;
		rtItemComp.sizeDelta = newSizeDelta;

		if (hasDonate)
		{
			// Donation rows drop the selection handler, so tapping them opens no profile popup.
			itemComp.OnSelected -= OnSelectedLineComp;
			AbilityDetail detail = null;
			// Uses the player's owned ability detail when present. Otherwise it builds a level-1,
			// zero-Exp detail from the ability definition.
			if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(content.dInfo.cId))
			{
				detail = SGPlayersManager.PlayerMe.Inventory.listAbility[content.dInfo.cId];
			}
			else
			{
				BaseSkill skill = SGResourceManager.GetAbilityByID(content.dInfo.cId);
				detail = new AbilityDetail()
				{
					ID = content.dInfo.cId,
					Icon = skill.GetSpriteIcon,
					Level = 1,
					Exp = 0,
					DisplayName = skill.displayName,
					IconCooldown = skill.GetCooldownIcon
				};
			}
			itemComp.donateComp.LoadClanChatDonateUI(content, detail);
			// This overrides the activation above. A donation row stays visible only while cr <
			// mr, so with cr 5 and mr 5 the row is hidden.
			itemComp.gameObject.SetActive(content.dInfo.cr < content.dInfo.mr);
            itemComp.donateComp.OnDonate += OnDonateAbility;
			itemComp.donateComp.OnViewInfo += OnViewDonateInfo;
		}
		#endregion

		bool isMe = SGPlayersManager.PlayerMe.PlayFabId.Equals(content.s);
		if (isMe)
		{
			itemComp.lbNickname.text = "You";
		}
	}

	private IEnumerator ScrollToEndClan_Coroutine()
	{
		yield return null;
		clanScrollRect.verticalNormalizedPosition = 0;
	}

	string GetSystemMessageFormat(string msg, int smt)
	{
		// Wraps the text in a Unity rich-text color tag using RGBA hex. For example, smt 4 with a
		// pure red promoted color gives "<color=#FF0000FF>msg</color>". Types 1 and 8 share the
		// joined color, and 2 and 3 share the left/kicked color. Any other value returns the text
		// unchanged.
		switch (smt)
		{
			case 0:
				msg = string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(chatTextColor), msg);
				break;
			case 1:
			case 8:
				msg = string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(memberJoinedTextColor), msg);
				break;
			case 2:
			case 3:
				msg = string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(memberLeftOrKickedTextColor), msg);
				break;
			case 4:
				msg = string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(memberPromotedTextColor), msg);
				break;
			case 5:
				msg = string.Format("<color=#{0}>{1}</color>", ColorUtility.ToHtmlStringRGBA(memberDemotedTextColor), msg);
				break;
		};
		return msg;
	}

	public void SendPublicMessage()
	{
		// Input that is empty after trimming is ignored. Otherwise the trimmed text is sent, the
		// field is cleared at once without waiting for any result, and the send is counted in
		// analytics. SendClanMessage follows the same steps for the clan field.
		if (string.IsNullOrEmpty(chatInput.text.Trim()))
			return;
		SGUNet.instance.SendPublicMessage(chatInput.text.Trim());
		chatInput.text = string.Empty;
		ADAnalytic.ChatMsgSent();
	}
	public void SendClanMessage()
	{
		if (string.IsNullOrEmpty(clanInput.text.Trim()))
			return;
		SGUNet.instance.SendClanMessage(clanInput.text.Trim());
		clanInput.text = string.Empty;
		ADAnalytic.ChatMsgSent();
	}

	public void OnClickedViewProfile()
	{
		SfxController.Sound.MenuBtnTap();
		// The tap sound plays even when no row is selected.
		if (selectedLineComp == null)
			return;
		ADUtils.GetUserData(selectedLineComp.playFabId, (data) =>
		{
			// A null result from the user-data lookup shows the blocked-user message instead of
			// the profile.
			if (data != null)
			{
				PopupUserProfileParam popupParam = new PopupUserProfileParam();
				popupParam.payload = data;
				UIManager.ShowDialog(UIDialogName.PopupUserProfile, popupParam);
			}
			else
			{
				UIManager.ShowMessage("This User had been blocked for some reason.");
			}
		});
	}
	public void OnClickedViewClanOrInvite()
	{
		SfxController.Sound.MenuBtnTap();
		if (selectedLineComp == null)
			return;
		// Inviting needs a sender with no clan id, a player in a clan, and a member type value of
		// at least 1. OnSelectedLineComp uses the same test to label the button.
		if (string.IsNullOrEmpty(selectedLineComp.groupId) && SGPlayersManager.PlayerMe.joinedClan && SGPlayersManager.PlayerMe.memberMeInfo.mt >= 1)
		{
			// The id is captured now because the selection may change or be cleared before the
			// callback runs.
			string targetPFId = selectedLineComp.playFabId;
			SGUNet.instance.Request<InvitationClanResponse>(new InvitationClanRequest(ClanAction.SEND, SGPlayersManager.PlayerMe.memberMeInfo.clanId, selectedLineComp.playFabId),
				(res, state, unit) =>
				{
					if (state == SGURequestUnit.State.Completed && res.ErrorCode == ErrorCode.OK)
					{
						for (int i = 0; i < globalChatContent.transform.childCount; i++)
						{
							LineChatItemComp itemComp = globalChatContent.transform.GetChild(i).GetComponent<LineChatItemComp>();
							// On success, every global row from that sender is flagged, which
							// disables the button the next time any of those rows is selected.
							if (itemComp.playFabId.Equals(targetPFId))
							{
								itemComp.sentInvitation = true;
							}
						}
						Debug.Log("Send invitation OK");
						popupGlobalProfile.SetActive(false);
					}
				});
			return;
		}
		else if( !string.IsNullOrEmpty(selectedLineComp.groupId) )
        {
			PopupClanInfoParam popupClanInfoParam = new PopupClanInfoParam();
			popupClanInfoParam.groupId = selectedLineComp.groupId;
			popupClanInfoParam.groupName = selectedLineComp.groupName;
			UIManager.ShowDialog(UIDialogName.PopupClanInfo, popupClanInfoParam);
		}        
	}

	public void OnClickedReport()
	{
		SfxController.Sound.MenuBtnTap();
		UIManager.ShowMessage("We are working on this. Please stay tuned!", "Coming soon");
	}

	public void OnClickedShowPopupRequestDonate()
	{
		SfxController.Sound.MenuBtnTap();
		UIManager.ShowDialog(UIDialogName.PopupAbilityDonation);
	}

    #region DONATE
    private void OnDonateAbility(string dId, AbilityDonateComp comp)
	{
		// Checks run in a fixed order, and the first failure returns. The checks are: donation
		// data present, donation id present, not your own request, daily limit not reached, at
		// least 1 Exp of the ability owned, and no per-request limit flag.
		if (comp == null || comp.chatInfo == null || comp.chatInfo.dInfo == null)
		{
			Debug.LogError("AbilityDonateComp Null???");
			return;
		}
	
		if (string.IsNullOrEmpty(dId))
		{
			Debug.LogError("DonateId NULL");
			return;
		}
		// Floating text appears at the mirrored x of the info popup's local position and 50 above
		// the row.
		Vector3 posFloatingText = new Vector3(-popupDonateInfo.transform.localPosition.x, comp.transform.localPosition.y + 50, 0);

		ClanChatInfo info = comp.chatInfo;
		if (SGPlayersManager.PlayerMe.PlayFabId.Equals(info.s))
		{
			UISingleton<UIManager>.Instance.AddFloatingText(ScriptLocalization.CLAN_DONATE_SELF, posFloatingText);
			return;
		}
		if (SGPlayersManager.PlayerMe.HasReachedDailyLimitDonation())
		{
			UISingleton<UIManager>.Instance.AddFloatingText(ScriptLocalization.CLAN_DONATE_LIMIT_REACHED, posFloatingText);
			return;
		}
		int skillEXP = 0;
		if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(comp.chatInfo.dInfo.cId))
			skillEXP = SGPlayersManager.PlayerMe.Inventory.listAbility[comp.chatInfo.dInfo.cId].Exp;
		if (skillEXP <= 0)
		{
			UISingleton<UIManager>.Instance.AddFloatingText(ScriptLocalization.CLAN_DONATE_NOT_ENOUGH_CARDS, posFloatingText);
			return;
		}

		// The flag is set by an earlier CLAN_DONATION_LIMIT_PER_REQUEST response. Once set, taps
		// show the configured maximum for the player's rank and the card rarity without sending a
		// request.
		if (comp.IsLimitPerRequest)
		{
			ConfigLeagueMatchRecord configLMRecord = SGConfigManager.configLeagueMatch.GetConfigByRank(SGPlayersManager.PlayerMe.Rank);
			if (configLMRecord != null)
			{
				int maxDonate = configLMRecord.GetDonateLimitPerRequestByRarity(comp.rarity);
				UISingleton<UIManager>.Instance.AddFloatingText(string.Format(ScriptLocalization.ERROR_CODE_30209, maxDonate), posFloatingText);
			}
			return;
		}

		UIManager.ShowLoading();
		SGUNet.Instance.Request<DonateResponse>(new DonateRequest(ClanDonateAction.DONATE, dId, 0), (res, state, unit) =>
		{
			if (state == SGURequestUnit.State.Completed)
			{
				// The loading overlay is hidden on Completed or Timeout.
				UIManager.HideLoading();
				if (res.ErrorCode == ErrorCode.OK)
				{
					Debug.Log("Donate success ne");
					// The received count is updated on this control, and every active row asking
					// for the same ability refreshes its owned-card display. The row is hidden
					// once received reaches the maximum.
					comp.UpdateDonateCardReceived(res.numCardReceived);
                    this.FindUpdateSameAbilityExp((int)res.userAbilityId);

					if (res.numCardReceived >= comp.maxCardReceive)
						comp.transform.parent.gameObject.SetActive(false);
				}
				else if( res.ErrorCode == ErrorCode.CLAN_DONATION_LIMIT_PER_REQUEST)
                {
					// Disables the button and sets the flag so later taps are answered locally.
					comp.btnDonate.IsActive = false;
					comp.IsLimitPerRequest = true;
					ConfigLeagueMatchRecord configLMRecord = SGConfigManager.configLeagueMatch.GetConfigByRank(SGPlayersManager.PlayerMe.Rank);
					if (configLMRecord != null)
					{
						int maxDonate = configLMRecord.GetDonateLimitPerRequestByRarity(comp.rarity);
						UISingleton<UIManager>.Instance.AddFloatingText(string.Format(ScriptLocalization.ERROR_CODE_30209, maxDonate), posFloatingText);
					}                    
				}                    
				else
					ServerErrorHandler.HandleError(res.ErrorCode);
			}
			else if(state == SGURequestUnit.State.Timeout)
            {
				UIManager.HideLoading();
			}
		});
	}
	private void OnViewDonateInfo(AbilityDonateComp comp)
	{
		// Toggles the info popup and places it 60 below the row in world y.
		bool status = popupDonateInfo.activeSelf;
		popupDonateInfo.SetActive(!status);
		popupDonateInfo.transform.position = new Vector3(popupDonateInfo.transform.position.x, comp.transform.position.y - 60, 0);

		// Defaults to 60 when no config exists for the player's rank.
		int maxLimit = 60;
		ConfigLeagueMatchRecord configLMRecord = SGConfigManager.configLeagueMatch.GetConfigByRank(SGPlayersManager.PlayerMe.Rank);
		if (configLMRecord != null)
		{
			maxLimit = configLMRecord.dailyDonationLimit;
		}
		// The donated amount turns red at or above the limit, so 60 of 60 shows red.
		string colorStatusHex = SGPlayersManager.PlayerMe.Donation >= maxLimit ? ColorUtility.ToHtmlStringRGB(Color.red) : ColorUtility.ToHtmlStringRGB(Color.white);
		lbUserDonation.text = string.Format("Value donated: <color=#{0}>{1}/{2}</color>", colorStatusHex, SGPlayersManager.PlayerMe.Donation, maxLimit );
		// Counts down from server time to the next daily reset.
		lbUserTimeResetDonation.text = string.Format("Resets in: {0}", Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer, GlobalTimer.nextTimeDailyReset, false));
	}
    #endregion
    #region EVENTS CALLBACK
    private void OnTimeRequestDonateChanged(int timeLeft)
	{
		// While seconds remain, the countdown shows and the button is inactive. At 0 or below, the
		// label is empty and the button is enabled only for a clan member.
		lbTimeLeftRequestDonate.text = timeLeft > 0 ? Utils.GetStringTimeByTotalSeconds(timeLeft) : string.Empty;
		btnRequestDonate.IsActive = (timeLeft <= 0 && SGPlayersManager.PlayerMe.joinedClan);
	}
	private void OnTouchUI()
	{
		//CLOSE POPUP DONATION INFO
		if (popupDonateInfo.activeSelf)
			popupDonateInfo.SetActive(false);
	}
	private void OnPublicMessage(SGUPublicMessage msg)
	{
		// Each accepted public message appends one row.
		if (!initializedUI)
			return;
		AddGlobalChatGameObject(globalChatContent.transform.childCount, msg.content);
	}
	private void OnPrivateMessage(SGUPrivateMessage msg)
	{
		// Beyond this check, private messages change nothing.
		if (!initializedUI)
			return;
	}
	private void OnClanMessage(SGUClanMessage msg)
	{
		// Clan messages append a row whatever the current tab or initialization state.
		AddClanChatGameObject(clanChatContent.transform.childCount, msg.content);
	}
    #endregion
    public void ScrollToEnd()
	{
		// A normalized position of 0 is the bottom of each scroll view.
		globalScrollRect.verticalNormalizedPosition = 0;
		clanScrollRect.verticalNormalizedPosition = 0;
	}

	public void ScrollToEndWithDelay(float timeDelay)
	{
		StartCoroutine(ScrollToEnd_Coroutine(timeDelay));
	}

	private IEnumerator ScrollToEnd_Coroutine(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		globalScrollRect.verticalNormalizedPosition = 0;
		clanScrollRect.verticalNormalizedPosition = 0;
	}

	void OnSelectedLineComp(LineChatItemComp lineComp)
	{
		// Tapping any row from the same sender as the current selection closes the popup instead,
		// even when it is a different row.
		if (selectedLineComp != null)
		{
			selectedLineComp.highlightGO.SetActive(false);
			if (selectedLineComp.playFabId.Equals(lineComp.playFabId))
			{
				OnDeselectLineComp(selectedLineComp);
				return;
			}
		}

		lineComp.highlightGO.SetActive(true);
        
		// Only the popup for the tapped row's tab is shown.
		popupGlobalProfile.SetActive(lineComp.isGlobalChat);
		popupClanProfile.SetActive(!lineComp.isGlobalChat);
		selectedLineComp = lineComp;

		// The popup y is the first touch's screen y, clamped to at least 120, so a touch at y 80
		// places it at 120.
		float YposToInstantiatePopup = Input.GetTouch(0).position.y;
		if (YposToInstantiatePopup < 120) YposToInstantiatePopup = 120;
		Vector3 oldPos = lineComp.isGlobalChat == true ? popupGlobalProfile.transform.position : popupClanProfile.transform.position;

		if (lineComp.isGlobalChat)
		{
			popupGlobalProfile.transform.position = new Vector3(oldPos.x, YposToInstantiatePopup, oldPos.z);
			// Shows "Invite" under the same condition OnClickedViewClanOrInvite uses. The button
			// is disabled once an invitation to that sender succeeded.
			bool invite = string.IsNullOrEmpty(selectedLineComp.groupId) && SGPlayersManager.PlayerMe.joinedClan && SGPlayersManager.PlayerMe.memberMeInfo.mt >= 1;
			lbViewOrInvite.text = invite ? "Invite" : "View Clan";
			btnViewClanOrInvite.IsActive = !lineComp.sentInvitation;
		}
		else
		{
			popupClanProfile.transform.position = new Vector3(oldPos.x, YposToInstantiatePopup, oldPos.z);
		}
	}

	void OnDeselectLineComp(LineChatItemComp lineComp)
	{
		// Both popups are hidden whatever row is passed.
		popupGlobalProfile.SetActive(false);
		popupClanProfile.SetActive(false);

		if (lineComp != null)
		{
			lineComp.highlightGO.SetActive(false);
		}
		selectedLineComp = null;
	}

	public void OnclickOnOffChat()
	{
		SfxController.Sound.MenuBtnTap();
		// Turns the canvas sorting override on when the board object is inactive and off when it
		// is active.
		if (!offPanelBoard.activeSelf)
			GetComponent<Canvas>().overrideSorting = true;
		else
			GetComponent<Canvas>().overrideSorting = false;
	}

	public bool IsShowingChatBoard()
	{
		return offPanelBoard.activeSelf;
	}

	public void OnToggleChanged()
	{
		SfxController.Sound.TapSwitch();
		// Unlike OnEnable, this path fetches or loads the clan log even for a player without a
		// clan and does not hide the rows. Switching to the global tab rebuilds nothing.
		if (toggleClan.isOn)
		{
			notiRequiredJoinClan.SetActive(!SGPlayersManager.PlayerMe.joinedClan);
			if (ADDataManager.myClanLogChat == null)
			{
				Debug.Log("Request get clan chat ne");
				SGUNet.instance.Request<GetClanChatResponse>(new GetClanChatRequest(), (res, state, unit) =>
				{
					if (state == SGURequestUnit.State.Completed && res.ErrorCode == ErrorCode.OK)
					{
						Debug.Log("Done");
						LoadClanChatUI(ADDataManager.myClanLogChat);
					}
				});
			}
			else
			{
				LoadClanChatUI(ADDataManager.myClanLogChat);
			}
		}
		else
		{
			notiRequiredJoinClan.SetActive(false);
		}

		// Only the popups close. The selection field and its highlight are left as they are.
		popupGlobalProfile.SetActive(false);
		popupClanProfile.SetActive(false);
	}

	public void FindUpdateCardReceived( string donationId, int numCardReceived)
    {
		// Scans only active clan rows that carry donation data. The first row whose donation id
		// matches is updated and hidden once its count reaches the maximum, and then the scan
		// stops.
		for (int i = 0; i < clanChatContent.transform.childCount; i++)
		{
			if (!clanChatContent.transform.GetChild(i).gameObject.activeSelf)
				continue;
			LineChatItemComp comp = clanChatContent.transform.GetChild(i).GetComponent<LineChatItemComp>();
			if (comp == null)
				continue;
			if (comp.donateComp.chatInfo == null || comp.donateComp.chatInfo.dInfo == null)
				continue;
			if (!comp.donateComp.chatInfo.dInfo.dId.Equals(donationId))
				continue;
			comp.donateComp.UpdateDonateCardReceived(numCardReceived);
			if (numCardReceived >= comp.donateComp.maxCardReceive)
			{
				comp.gameObject.SetActive(false);
			}
			return;
		}
	}

	public void FindUpdateSameAbilityExp( int abilityId)
    {
        // Unlike FindUpdateCardReceived, this does not stop at the first match. Every active
        // donation row for the ability reloads its owned-card display.
        for (int i = 0; i < clanChatContent.transform.childCount; i++)
        {
            if (!clanChatContent.transform.GetChild(i).gameObject.activeSelf)
                continue;
            LineChatItemComp comp = clanChatContent.transform.GetChild(i).GetComponent<LineChatItemComp>();
            if (comp == null)
                continue;
            if (comp.donateComp.chatInfo == null || comp.donateComp.chatInfo.dInfo == null)
                continue;
            if (comp.donateComp.chatInfo.dInfo.cId != abilityId)
                continue;
            comp.donateComp.LoadCardOwned();
        }
	}

    public void FindAndRemoveSameDonateAbility( string pfId, int abilityId )
	{
		// Hides every active donation row that comes from the given sender and asks for the given
		// ability.
		for (int i = 0; i < clanChatContent.transform.childCount; i++)
		{
			if (!clanChatContent.transform.GetChild(i).gameObject.activeSelf)
				continue;
			LineChatItemComp comp = clanChatContent.transform.GetChild(i).GetComponent<LineChatItemComp>();
			if (comp == null)
				continue;
			if (comp.donateComp.chatInfo == null || comp.donateComp.chatInfo.dInfo == null)
				continue;
			if (!comp.playFabId.Equals(pfId))
				continue;
			if (comp.donateComp.chatInfo.dInfo.cId != abilityId)
				continue;
			comp.gameObject.SetActive(false);
		}
	}
}
