/*
 * Tests clans, chat, leaderboards, the league and mail with the player in the engine and other
 * players as Peer connections to the same game server. The base class is given its own folders,
 * and ADDataManager's static clan data is cleared, so tests do not see each other's clans. Waits
 * that involve peers go through Until, which polls every peer each step so their replies and
 * pushes are read while the engine runs. Peers are created through Other, which records them so
 * Dispose closes them all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Clans, chat, leaderboards and league, mail. The player runs in the engine; a second player
/// is a bare connection to the same game server that sends what its client would.</summary>
public class SocialTests : PlayerRunTests
{
    /// <summary>
    /// Every peer made by Other, so that Dispose can close all of them.
    /// </summary>
    readonly List<Peer> peers = new List<Peer>();

    /// <summary>
    /// ADDataManager keeps its clan data in static members, which would otherwise survive from the
    /// previous test.
    /// </summary>
    public SocialTests() : base(ownFolders: true) { ADDataManager.ClearAll(); }

    public override void Dispose()
    {
        // The peers are disposed before the base class's own teardown runs.
        foreach (Peer p in peers) p.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// This wait polls no peers, so it only suits conditions the engine alone can meet.
    /// </summary>
    static bool Run(Func<bool> done, double seconds = 5) => RealTime.Run(done, seconds);

    Peer Other(string id)
    {
        // Connects a peer under the given id to the server's port and registers it for polling and
        // disposal. It then polls only this peer until the server replies to its AUTH_CONNECTION,
        // and the test fails if no reply comes within 5 seconds.
        var p = new Peer(server.Port, id);
        peers.Add(p);
        Assert.True(RealTime.Run(() => p.Replied(RequestType.AUTH_CONNECTION), 5, p.Poll));
        return p;
    }

    bool Until(Func<bool> done, double seconds = 5) => RealTime.Run(done, seconds, () => peers.ForEach(p => p.Poll()));

    /// <summary>Types into the field and taps, as the player would; returns the message box text if one opened.</summary>
    static string Tap(Action tap)
    {
        // The text is cleared first so that a message left from an earlier box is not returned as
        // this tap's message.
        UIManager.messageBox.contentMessage.text = "";
        tap();
        return UIMessageBox.isShown ? UIManager.messageBox.contentMessage.text : null;
    }

    [Fact]
    public void ClanCreateChecksGoldAndNameCostsGoldAndSettingsReachMembers()
    {
        StartToMainMenu();
        UIManager.ShowDialog(UIDialogName.PopupClanMainUI);
        CreateSettingClanUI create = Find<CreateSettingClanUI>();
        Assert.True(create.gameObject.activeInHierarchy);

        // 999 gold is one short of the 1000 the clan costs.
        Me.Property.Gold = 999;
        create.inputClanName.text = "Alpha";
        Assert.Equal(I2.Loc.ScriptLocalization.UI_NOT_ENOUGH_GOLD, Tap(create.OnClickedCreate));
        UIManager.messageBox.OnBtnClick(1);
        Me.Property.Gold = 1000;
        // An empty name and a reserved name get the same refusal.
        foreach (string bad in new[] { "", "admin" })
        {
            create.inputClanName.text = bad;
            Assert.Equal(I2.Loc.ScriptLocalization.ERROR_CODE_30021, Tap(create.OnClickedCreate));
            UIManager.messageBox.OnBtnClick(1);
        }
        // None of the refusals reached the server, so its gold is still 1000.
        Assert.Equal(1000, server.Player(Me.PlayFabId).Gold);

        create.inputClanName.text = "Alpha";
        create.OnClickedCreate();
        Assert.True(Until(() => Me.joinedClan));
        // 1000 gold − 1000 for the clan = 0 on both sides.
        Assert.Equal(0, Me.Property.Gold);
        Assert.Equal(0, server.Player(Me.PlayFabId).Gold);
        Assert.True(Find<MyClanUI>().gameObject.activeInHierarchy);

        Peer member = Other("MEMBER01");
        member.Send(new JoinClanRequest(Me.memberMeInfo.clanId));
        // The clan is open, so the peer's join goes straight through and appears in the player's
        // member list.
        Assert.True(Until(() => ADDataManager.myMembersInfo != null && ADDataManager.myMembersInfo.ContainsKey("MEMBER01")));

        Find<MyClanUI>().OnClickedSetting();
        create.inputDescription.text = "We fight";
        // Join type 1 is checked below as ClanJoinType.INVITATION, once the peer has received the
        // settings push.
        create.OnChangedJoinType(1);
        create.OnClickedChangeSetting();
        Assert.True(Until(() => member.Pushed(MessageFromServerType.CHANGED_CLAN_SETTING) && ADDataManager.myClanInfo.jt == (int)ClanJoinType.INVITATION));
        Assert.Equal("We fight", ADDataManager.myClanInfo.desc);
    }

    [Fact]
    public void SearchJoinLeaveAndAnInvitationInTheMailJoinsAgain()
    {
        StartToMainMenu();
        Peer leader = Other("LEADER01");
        // The leader's clan "Beta" is open, so the player's join below needs no approval.
        leader.Send(new CreateClanRequest("Beta", "", 0, (int)ClanJoinType.OPEN));
        Assert.True(Until(() => leader.Replied(RequestType.CREATE_CLAN)));

        UIManager.ShowDialog(UIDialogName.PopupClanMainUI);
        PopupClanMainUI hub = PopupClanMainUI.instance;
        // The toggles are set and then the hub's handler is called, which switches to the join
        // view.
        hub.toggleCreateSetting.isOn = false;
        hub.toggleJoinView.isOn = true;
        hub.OnToggleChanged();
        JoinViewClanUI join = Find<JoinViewClanUI>();
        // A partial, lower-case key is enough to find "Beta".
        join.inputKeySearch.text = "bet";
        join.OnClickedSearch();
        Assert.True(Until(() => Find<InfoClanComp>() != null && Find<InfoClanComp>().gameObject.activeInHierarchy));
        Find<InfoClanComp>().OnClickedButton();
        PopupClanInfo info = Find<PopupClanInfo>();
        // Waits until the info popup shows the leader as the clan's only member out of 30.
        Assert.True(Until(() => info.lbCountMember.text == "1/30"));
        info.OnClickedJoinClan();
        Assert.True(Until(() => Me.joinedClan && leader.Pushed(MessageFromServerType.MEMBER_JOINED_CLAN)));
        Assert.Equal("Beta", Me.memberMeInfo.cn);
        UIManager.messageBox.OnBtnClick(1);

        hub.toggleJoinView.isOn = false;
        hub.toggleCreateSetting.isOn = true;
        hub.OnToggleChanged();
        MyClanUI mine = Find<MyClanUI>();
        Assert.True(Until(() => mine.lbCountMember.text == "2/30"));
        mine.OnClickedLeaveClan();
        // The leave asks for confirmation, and button 1 answers it.
        UIManager.messageBox.OnBtnClick(1); // Yes
        Assert.True(Until(() => leader.Pushed(MessageFromServerType.MEMBER_LEFT_CLAN) && !Me.joinedClan));
        // Leaving clears the clan on the server's record as well.
        Assert.Null(server.Player(Me.PlayFabId).ClanId);
        hub.CloseDialog();

        leader.Send(new InvitationClanRequest(ClanAction.SEND, "", Me.PlayFabId));
        Assert.True(Until(() => leader.Replied(RequestType.INVITATION_CLAN)));
        UIManager.ShowDialog(UIDialogName.PopupMail);
        PopupMail mail = Find<PopupMail>();
        // The invitation is the one inbox mail with a groupId.
        MailItemComp invitation = mail.inboxContent.GetComponentsInChildren<MailItemComp>().Single(m => m.groupId != null);
        Assert.Equal("Beta", invitation.lbClanName.text);
        invitation.OnClickedAccept();
        Assert.True(Until(() => Me.joinedClan));
        // Accepting the mailed invitation puts the player back in the leader's clan on the server.
        Assert.Equal(server.Player("LEADER01").ClanId, server.Player(Me.PlayFabId).ClanId);
    }

    [Fact]
    public void LeaderAcceptsPromotesDemotesMailsAndKicks()
    {
        StartToMainMenu();
        UIManager.ShowDialog(UIDialogName.PopupClanMainUI);
        CreateSettingClanUI create = Find<CreateSettingClanUI>();
        create.inputClanName.text = "Delta";
        create.OnChangedJoinType(1); // by invitation: joining is applying
        create.OnClickedCreate();
        Assert.True(Until(() => Me.joinedClan));
        Peer member = Other("MEMBER03");
        member.Send(new JoinClanRequest(Me.memberMeInfo.clanId));
        // The clan is by invitation, so the peer's join leaves it among the applicants.
        Assert.True(Until(() => member.Replied(RequestType.JOIN_CLAN) && ADDataManager.myApplicantsInfo.ContainsKey("MEMBER03")));

        PopupClanMainUI hub = PopupClanMainUI.instance;
        hub.toggleCreateSetting.isOn = false;
        hub.toggleApplication.isOn = true;
        hub.OnToggleChanged();
        MemberClanComp applicant = Find<ApplicationClanUI>().applicantContent.GetComponentInChildren<MemberClanComp>();
        Assert.Equal("MEMBER03", applicant.pfId);
        applicant.OnClickedAccept();
        Assert.True(Until(() => member.Pushed(MessageFromServerType.MEMBER_JOINED_CLAN)));

        hub.toggleApplication.isOn = false;
        hub.toggleCreateSetting.isOn = true;
        hub.OnToggleChanged();
        MyClanUI mine = Find<MyClanUI>();
        Assert.True(Until(() => mine.lbCountMember.text == "2/30"));
        MemberClanComp row = mine.prefabContent.GetComponentsInChildren<MemberClanComp>().Single(m => m.pfId == "MEMBER03");
        // The member's row is selected first; promote, demote and kick act on the selected row.
        row.OnClickedButton();
        mine.OnClickedPromote();
        UIManager.messageBox.OnBtnClick(1); // Yes
        Assert.True(Until(() => member.Pushed(MessageFromServerType.MEMBER_PROMOTED) && row.memberType == (int)ClanMemberType.ELDER));
        mine.OnClickedDemote();
        UIManager.messageBox.OnBtnClick(1);
        Assert.True(Until(() => member.Pushed(MessageFromServerType.MEMBER_DEMOTED) && row.memberType == (int)ClanMemberType.MEMBER));

        mine.inputMail.text = "War at nine";
        mine.OnClickedSendMail();
        // Sending clan mail starts the sender's mail cooldown on the server.
        Assert.True(Until(() => server.Player(Me.PlayFabId).MailCooldownUntil > DateTime.UtcNow));
        string inbox = null;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { "Inbox" } }, r => inbox = r.Data["Inbox"].Value, null);
        // The clan message is read back from the player's stored inbox data by type and text.
        Assert.Contains(JsonUtility.FromJson<PFInbox>(inbox).listInboxes, m => m.t == (int)MailType.CLAN_MESSAGE && m.mc == "War at nine");

        mine.OnClickedKick();
        UIManager.messageBox.OnBtnClick(1);
        // After the kick the row is hidden and the member's clan is cleared on the server.
        Assert.True(Until(() => member.Pushed(MessageFromServerType.MEMBER_LEFT_CLAN) && !row.gameObject.activeSelf));
        Assert.Null(server.Player("MEMBER03").ClanId);
    }

    [Fact]
    public void PublicAndClanMessagesReachTheOtherPlayer()
    {
        StartToMainMenu();
        UIManager.ShowDialog(UIDialogName.PopupClanMainUI);
        CreateSettingClanUI create = Find<CreateSettingClanUI>();
        create.inputClanName.text = "Gamma";
        create.OnClickedCreate();
        Assert.True(Until(() => Me.joinedClan));
        Peer member = Other("MEMBER02");
        member.Send(new JoinClanRequest(Me.memberMeInfo.clanId));
        Assert.True(Until(() => member.Replied(RequestType.JOIN_CLAN)));

        MainChatUI chat = Find<MainChatUI>();
        chat.chatInput.text = "hello all";
        chat.SendPublicMessage();
        // The peer receives the public message among its chats on 1200, and its own message on
        // 1200 must show as a row in the global chat.
        Assert.True(Until(() => member.Chats(1200).Any(j => j.Contains("hello all"))));
        member.Chat(1200, "{\"content\":{\"m\":\"hi there\",\"n\":\"Two\"}}");
        Assert.True(Until(() => Rows(chat.globalChatContent).Contains("hi there")));

        chat.toggleGlobal.isOn = false;
        chat.toggleClan.isOn = true;
        chat.OnToggleChanged();
        // The clan chat is shown first, so the peer's clan message lands in the visible clan
        // content.
        member.Chat(1202, "{\"content\":{\"m\":\"clan only\"}}");
        Assert.True(Until(() => Rows(chat.clanChatContent).Any(m => m.Contains("clan only"))));
        chat.clanInput.text = "to my clan";
        chat.SendClanMessage();
        Assert.True(Until(() => member.Chats(1202).Any(j => j.Contains("to my clan"))));
        // The player created the clan, so the player's line carries the Leader label.
        Assert.True(Until(() => chat.clanChatContent.GetComponentsInChildren<LineChatItemComp>().Any(c => c.lbMessage.text.Contains("to my clan") && c.lbMemberType.text == "Leader")));

        int exp = Me.Inventory.listAbility[3010100].Exp;
        UIManager.ShowDialog(UIDialogName.PopupAbilityDonation);
        PopupAbilityDonation request = Find<PopupAbilityDonation>();
        request.content.GetComponentsInChildren<AbilityDonateComp>().Single(c => c.id == 3010100).OnClickedItem();
        request.OnClickedRequestDonate();
        Assert.True(Until(() => member.Pushed(MessageFromServerType.NEW_DONATION_REQUEST)));
        // The request is read from the last clan log entry that carries donation info.
        PFDonationInfo asked = ADDataManager.myClanLogChat.Last(c => c.dInfo != null).dInfo;
        Assert.Equal(20, asked.mr); // requestDonateMaxCard, common
        member.Send(new DonateRequest(ClanDonateAction.DONATE, asked.dId, 0));
        Assert.True(Until(() => member.Replied(RequestType.CLAN_DONATION, ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP))); // no card of its own
        // The peer is given one card of the kind requested, so its second donation can succeed.
        server.Player("MEMBER02").AbilityExp[3010100] = 1;
        member.Send(new DonateRequest(ClanDonateAction.DONATE, asked.dId, 0));
        Assert.True(Until(() => Me.Inventory.listAbility[3010100].Exp == exp + 1));
        // The donated card moves from the peer to the player: the peer's 1 becomes 0 and the
        // player's count rises by one.
        Assert.Equal(0, server.Player("MEMBER02").AbilityExp[3010100]);
        // The request's cr is 1 after the single donation.
        Assert.Equal(1, ADDataManager.myClanLogChat.Last(c => c.dInfo != null).dInfo.cr);
    }

    /// <summary>
    /// Reads the text of the active chat rows in child order. Each child is read as a
    /// LineChatItemComp, so the content must hold only chat rows.
    /// </summary>
    static List<string> Rows(GameObject content) => Enumerable.Range(0, content.transform.childCount)
        .Select(i => content.transform.GetChild(i).GetComponent<LineChatItemComp>()).Where(c => c.gameObject.activeSelf).Select(c => c.lbMessage.text).ToList();

    [Fact]
    public void BoardsShowThePlayersOwnRowAndTheLeagueShowsEveryTier()
    {
        StartToMainMenu();
        // The rank point is set on the server, so the 120 shown proves the board read it from
        // there.
        server.Player(Me.PlayFabId).RankPoint = 120;
        UIManager.ShowDialog(UIDialogName.PopupLeaderBoard);
        PopupLeaderBoard board = Find<PopupLeaderBoard>();
        Assert.True(Until(() => board.leaderboardMe.lbRankPoint.text == "120"));

        board.toggleGlobal.isOn = false;
        board.toggleLocal.isOn = true;
        board.OnToggleChangedLeaderboardType();
        // The local board must show the player's own row with the same 120.
        Assert.True(Until(() => board.leaderboardMeLocal.lbRankPoint.text == "120"));

        board.toggleRanking.isOn = false;
        board.toggleClan.isOn = true;
        board.OnToggleChanged();
        Assert.True(Until(() => ADDataManager.clanLeaderboard != null));

        board.OnClickedLeagueArena();
        Assert.True(Until(() => Find<PopupLeagueItemUnlock>() != null));
        string[] tiers = Object.FindObjectsOfType<LeagueItemUnlockComp>().Select(c => c.lbRankName.text).ToArray();
        // The league lists one row per arena in the config, including Bronze III.
        Assert.Equal(ConfigLeagueMatch.ListArenaInfo.Count, tiers.Length);
        Assert.Contains("Bronze III", tiers);
    }

    [Fact]
    public void InboxMailIsDeletedGiftIsClaimedAndNewsShows()
    {
        StartToMainMenu();
        UIManager.ShowDialog(UIDialogName.PopupMail);
        PopupMail mail = Find<PopupMail>();
        MailItemComp inbox = mail.inboxContent.GetComponentInChildren<MailItemComp>();
        // The welcome mail and the news come from the new player's starting data.
        Assert.Equal("Welcome", inbox.lbTitle.text);
        Assert.Equal("Season one", mail.newsContent.GetComponentInChildren<MailItemComp>().lbTitle.text);

        inbox.OnClickedRead();
        mail.popupInboxContent.OnClickedDelete();
        Assert.False(inbox.gameObject.activeSelf);
        string stored = null;
        PlayFabClientAPI.GetUserData(new GetUserDataRequest { Keys = new List<string> { "Inbox" } }, r => stored = r.Data["Inbox"].Value, null);
        // Deleting from the read popup also empties the inbox stored in the user data.
        Assert.Equal(0, JsonUtility.FromJson<PFInbox>(stored).listInboxes.Count);

        MailItemComp gift = mail.giftboxContent.GetComponentInChildren<MailItemComp>();
        Assert.Equal("Welcome gift", gift.lbTitle.text);
        int gold = Me.Property.Gold;
        gift.OnClickedReceive();
        Assert.True(Until(() => !gift.gameObject.activeSelf));
        Assert.True(Me.Property.Gold > gold);
        // The server records the claim as "gift:" plus the gift's instance id.
        Assert.Contains("gift:" + gift.itemInstanceId, server.Player(Me.PlayFabId).Claimed);
        GetUserInventoryResult held = null;
        PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), r => held = r, null);
        // The claimed gift is also gone from the inventory.
        Assert.DoesNotContain(held.Inventory, i => i.ItemInstanceId == gift.itemInstanceId); // the next sign-in's gift box
    }
}
