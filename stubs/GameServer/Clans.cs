// Stand-in for the game server's clans: in-memory clans, their members, applicants, chat and card donations; invitations,
// clan mail and donated cards reach the players' PlayFab data (the PlayFab stand-in's server writes).
using System;
using System.Collections.Generic;
using System.Linq;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        private PFMemberInfoDetail MemberOf(PlayerState p, int mt)
        {
            return new PFMemberInfoDetail { eId = p.PlayFabId, nn = p.Nickname, lv = p.Level, mt = mt, rp = p.RankPoint, r = p.Rank, dn = p.Donation };
        }

        /// <summary>The player's clan, name and role in their PlayFab read-only "COMMON" (clanMemberInfo), read at sign-in; no clan: an empty id.</summary>
        private static void Membership(string playFabId, Clan clan, int mt)
        {
            PlayFab.PlayFabStandIn.UpdateUserReadOnlyFields(playFabId, "COMMON", new Newtonsoft.Json.Linq.JObject { ["clanMemberInfo"] = new Newtonsoft.Json.Linq.JObject { ["clanId"] = clan?.Id ?? "", ["cn"] = clan?.Info.cn ?? "", ["mt"] = mt } });
        }

        private void ToClan(Clan clan, MessageFromServerType type, SGUBaseMessageFromServer msg)
        {
            foreach (string id in clan.Members.Keys.ToList()) PushLocked(id, type, msg);
        }

        private void Join(PlayerState p, Clan clan)
        {
            clan.Members[p.PlayFabId] = MemberOf(p, (int)ClanMemberType.MEMBER);
            clan.Applicants.Remove(p.PlayFabId);
            p.ClanId = clan.Id;
            Membership(p.PlayFabId, clan, (int)ClanMemberType.MEMBER);
            ToClan(clan, MessageFromServerType.MEMBER_JOINED_CLAN, new MS_MemberJoinedClan { clanId = clan.Id, clanName = clan.Info.cn, memberPFId = p.PlayFabId, memberInfo = clan.Members[p.PlayFabId] });
        }

        private ErrorCode HandleClan(PlayerState p, RequestType type, object[] body, NetDataWriter w)
        {
            ErrorCode e;
            clans.TryGetValue(p.ClanId ?? "", out Clan my);
            PFMemberInfoDetail me = my != null && my.Members.TryGetValue(p.PlayFabId, out PFMemberInfoDetail m) ? m : null;
            switch (type)
            {
                case RequestType.CREATE_CLAN:
                {
                    CreateClanRequest r = Fill<CreateClanRequest>(body);
                    Newtonsoft.Json.Linq.JObject c = cfg.First("ConfigClan");
                    if (my != null) return ErrorCode.CLAN_JOINED_ALREADY;
                    if (string.IsNullOrWhiteSpace(r.clanName) || r.clanName.Length < I(c, "minClanName", 3) || r.clanName.Length > I(c, "maxClanName", 16)) return ErrorCode.CLAN_NAME_INVALID;
                    if (clans.Values.Any(x => x.Info.cn.Equals(r.clanName, StringComparison.OrdinalIgnoreCase))) return ErrorCode.CLAN_NAME_EXISTED;
                    if ((e = Pay(p, I(c, "goldRequired"), 0)) != ErrorCode.OK) return e;
                    Clan clan = new Clan { Id = "clan_" + (++clanCounter) };
                    clan.Info = new PFGroupObjectInfo { cn = r.clanName, desc = r.clanDesc, rp = r.rankPointRequired, jt = r.joinType, lg = r.logoId, lc = r.location, incrId = clanCounter, dtRefreshCountMail = "" };
                    clan.Members[p.PlayFabId] = MemberOf(p, (int)ClanMemberType.LEADER);
                    clans[clan.Id] = clan;
                    p.ClanId = clan.Id;
                    Membership(p.PlayFabId, clan, (int)ClanMemberType.LEADER);
                    w.Put(clanCounter); w.Put(p.Gold); w.Put(p.PlayFabId); w.Put(clan.Id);
                    return ErrorCode.OK;
                }
                case RequestType.CHANGE_CLAN_SETTING:
                {
                    ChangeClanSettingRequest r = Fill<ChangeClanSettingRequest>(body);
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (me.mt < (int)ClanMemberType.CO_LEADER) return ErrorCode.CLAN_MEMBER_NOT_PERMISSION;
                    my.Info.desc = r.description; my.Info.jt = r.joinType; my.Info.lg = r.badgeId; my.Info.rp = r.rankPointRequired; my.Info.lc = r.location;
                    w.Put(r.description ?? ""); w.Put(r.joinType); w.Put(r.badgeId); w.Put(r.rankPointRequired); w.Put(r.location ?? "");
                    AfterReply = () => ToClan(my, MessageFromServerType.CHANGED_CLAN_SETTING, new MS_ChangedClanSetting { description = r.description, joinType = r.joinType, badgeId = r.badgeId, rankPointRequired = r.rankPointRequired, location = r.location });
                    return ErrorCode.OK;
                }
                case RequestType.SEARCH_CLAN:
                {
                    SearchClanRequest r = Fill<SearchClanRequest>(body);
                    IEnumerable<Clan> found = clans.Values.Where(x => r.getTop || string.IsNullOrEmpty(r.keySearch) || x.Info.cn.IndexOf(r.keySearch, StringComparison.OrdinalIgnoreCase) >= 0);
                    Bytes(w, found.ToDictionary(x => x.Id, x => new PFSearchClanResult { cn = x.Info.cn, tp = x.Members.Values.Sum(v => v.rp), cm = x.Members.Count, jt = x.Info.jt, lg = x.Info.lg, increId = x.Info.incrId }));
                    return ErrorCode.OK;
                }
                case RequestType.GET_CLAN_INFO:
                {
                    GetClanInfoRequest r = Fill<GetClanInfoRequest>(body);
                    if (!clans.TryGetValue(r.groupId ?? "", out Clan clan)) return ErrorCode.CLAN_NOT_FOUND;
                    string[] online = clan.Members.Keys.Where(playerPeer.ContainsKey).ToArray();
                    w.Put(clan.Id); w.Put(online.Length); w.PutArray(online);
                    Bytes(w, clan.Info);
                    Bytes(w, clan.Members);
                    if (clan == my) Bytes(w, clan.Applicants);
                    return ErrorCode.OK;
                }
                case RequestType.JOIN_CLAN:
                {
                    if (my != null) return ErrorCode.CLAN_JOINED_ALREADY;
                    if (!clans.TryGetValue(Fill<JoinClanRequest>(body).groupId ?? "", out Clan clan)) return ErrorCode.CLAN_NOT_FOUND;
                    if (clan.Info.jt == (int)ClanJoinType.CLOSED || p.RankPoint < clan.Info.rp) return ErrorCode.CLAN_JOIN_FAILED;
                    if (clan.Members.Count >= I(cfg.First("ConfigClan"), "maxMember", 30)) return ErrorCode.CLAN_MAX_MEMBER;
                    bool apply = clan.Info.jt == (int)ClanJoinType.INVITATION;
                    if (apply)
                    {
                        clan.Applicants[p.PlayFabId] = MemberOf(p, (int)ClanMemberType.NONE);
                        AfterReply = () => ToClan(clan, MessageFromServerType.NEW_APPLICANT, new MS_NewApplicant { pfId = p.PlayFabId, entityId = p.PlayFabId, nickname = p.Nickname, level = p.Level, rank = p.Rank, rankPoint = p.RankPoint });
                    }
                    else AfterReply = () => Join(p, clan);
                    w.Put(clan.Id); w.Put(clan.Members.Keys.Count(playerPeer.ContainsKey) + (apply ? 0 : 1)); w.Put(apply);
                    if (!apply)
                    {
                        Dictionary<string, PFMemberInfoDetail> members = new Dictionary<string, PFMemberInfoDetail>(clan.Members) { [p.PlayFabId] = MemberOf(p, 0) };
                        Bytes(w, clan.Info);
                        Bytes(w, members);
                    }
                    return ErrorCode.OK;
                }
                case RequestType.LEAVE_CLAN:
                {
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (me.mt == (int)ClanMemberType.LEADER && my.Members.Count > 1) return ErrorCode.CLAN_LEADER_LEAVE_INVALID;
                    my.Members.Remove(p.PlayFabId);
                    p.ClanId = null;
                    Membership(p.PlayFabId, null, 0);
                    if (my.Members.Count == 0) clans.Remove(my.Id);
                    else AfterReply = () => ToClan(my, MessageFromServerType.MEMBER_LEFT_CLAN, new MS_MemberLeftClan { memberPFId = p.PlayFabId });
                    return ErrorCode.OK;
                }
                case RequestType.APPLICATION_CLAN:
                {
                    ApplicationClanRequest r = Fill<ApplicationClanRequest>(body);
                    string target = r.targetProfileId?.playFabId ?? "";
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (me.mt < (int)ClanMemberType.ELDER) return ErrorCode.CLAN_MEMBER_NOT_PERMISSION;
                    if (!my.Applicants.ContainsKey(target)) return ErrorCode.CLAN_APPLICATION_NOT_FOUND;
                    PlayerState other = GetPlayer(target);
                    if (r.action == (int)ClanAction.ACCEPT)
                    {
                        if (other.ClanId != null) { my.Applicants.Remove(target); return ErrorCode.CLAN_APPLICANT_HAD_JOINED_ALREADY; }
                        AfterReply = () => Join(other, my);
                    }
                    else my.Applicants.Remove(target);
                    w.Put(target);
                    return ErrorCode.OK;
                }
                case RequestType.INVITATION_CLAN:
                {
                    InvitationClanRequest r = Fill<InvitationClanRequest>(body);
                    if (r.action == (int)ClanAction.SEND)
                    {
                        if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                        if (string.IsNullOrEmpty(r.pfId) || GetPlayer(r.pfId).ClanId != null) return ErrorCode.CLAN_INVITE_TARGET_INVALID;
                        my.Invited.Add(r.pfId);
                        PlayFab.PlayFabStandIn.AddInbox(r.pfId, (int)MailType.CLAN_INVITATION, my.Info.cn, Newtonsoft.Json.JsonConvert.SerializeObject(new PFClanInvitationMessage { gId = my.Id, nn = p.Nickname, lv = p.Level, cn = my.Info.cn }));
                        w.Put(r.action); w.Put(my.Id);
                        return ErrorCode.OK;
                    }
                    if (!clans.TryGetValue(r.groupIdtoJoin ?? "", out Clan clan) || !clan.Invited.Remove(p.PlayFabId)) return ErrorCode.CLAN_INVITATION_NOT_FOUND;
                    w.Put(r.action); w.Put(clan.Id);
                    if (r.action == (int)ClanAction.ACCEPT)
                    {
                        if (my != null) return ErrorCode.CLAN_JOINED_ALREADY;
                        Bytes(w, clan.Info);
                        Bytes(w, new Dictionary<string, PFMemberInfoDetail>(clan.Members) { [p.PlayFabId] = MemberOf(p, 0) });
                        AfterReply = () => Join(p, clan);
                    }
                    return ErrorCode.OK;
                }
                case RequestType.CHANGE_MEMBER_ROLE:
                {
                    ChangeMemberRoleRequest r = Fill<ChangeMemberRoleRequest>(body);
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (!my.Members.TryGetValue(r.targetPFId ?? "", out PFMemberInfoDetail target)) return ErrorCode.CLAN_MEMBER_NOT_FOUND;
                    if (me.mt < (int)ClanMemberType.CO_LEADER || r.newTargetMemberType >= me.mt && me.mt != (int)ClanMemberType.LEADER) return ErrorCode.CLAN_MEMBER_NOT_PERMISSION;
                    bool promoted = r.newTargetMemberType > target.mt;
                    bool selfDemoted = r.newTargetMemberType == (int)ClanMemberType.LEADER && target != me;
                    target.mt = r.newTargetMemberType;
                    if (selfDemoted) me.mt = (int)ClanMemberType.CO_LEADER; // handing over the lead
                    Membership(r.targetPFId, my, target.mt);
                    if (selfDemoted) Membership(p.PlayFabId, my, me.mt);
                    w.Put(r.newTargetMemberType); w.Put(r.targetPFId); w.Put(selfDemoted);
                    AfterReply = () =>
                    {
                        if (promoted) ToClan(my, MessageFromServerType.MEMBER_PROMOTED, new MS_MemberPromoted { memberPFId = r.targetPFId, memberType = target.mt });
                        else ToClan(my, MessageFromServerType.MEMBER_DEMOTED, new MS_MemberDemoted { memberPFId = r.targetPFId, memberType = target.mt });
                    };
                    return ErrorCode.OK;
                }
                case RequestType.KICK_MEMBER_CLAN:
                {
                    string target = Fill<KickMemberClanRequest>(body).targetPlayFabId ?? "";
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (!my.Members.TryGetValue(target, out PFMemberInfoDetail t)) return ErrorCode.CLAN_MEMBER_NOT_FOUND;
                    if (t.mt >= me.mt) return ErrorCode.CLAN_MEMBER_NOT_PERMISSION;
                    w.Put(target);
                    AfterReply = () =>
                    {
                        ToClan(my, MessageFromServerType.MEMBER_LEFT_CLAN, new MS_MemberLeftClan { memberPFId = target, isBeKicked = true });
                        my.Members.Remove(target);
                        GetPlayer(target).ClanId = null;
                        Membership(target, null, 0);
                    };
                    return ErrorCode.OK;
                }
                case RequestType.BLOCK_CLAN:
                {
                    BlockClanRequest r = Fill<BlockClanRequest>(body);
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (me.mt < (int)ClanMemberType.ELDER) return ErrorCode.CLAN_MEMBER_NOT_PERMISSION;
                    my.Applicants.Remove(r.targetProfileIds?.playFabId ?? "");
                    w.Put(r.action);
                    return ErrorCode.OK;
                }
                case RequestType.SEND_MAIL_IN_CLAN:
                {
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (p.MailCooldownUntil > DateTime.UtcNow) return ErrorCode.CLAN_SEND_MAIL_LIMITED;
                    p.MailCooldownUntil = DateTime.UtcNow.AddHours(I(cfg.First("ConfigClan"), "timeMailCooldownByHour", 8));
                    my.Info.dtRefreshCountMail = p.MailCooldownUntil.ToString("o");
                    foreach (string id in my.Members.Keys) PlayFab.PlayFabStandIn.AddInbox(id, (int)MailType.CLAN_MESSAGE, my.Info.cn, Fill<SendMailInClanRequest>(body).msg);
                    w.Put(my.Info.dtRefreshCountMail);
                    return ErrorCode.OK;
                }
                case RequestType.GET_CLAN_CHAT:
                    if (my == null) return ErrorCode.CLAN_NOT_FOUND;
                    Bytes(w, my.Chat);
                    return ErrorCode.OK;
                case RequestType.CLAN_DONATION:
                {
                    DonateRequest r = Fill<DonateRequest>(body);
                    if (me == null) return ErrorCode.CLAN_NOT_FOUND;
                    if (r.action == (int)ClanDonateAction.REQUEST)
                    {
                        // As many cards as the requester's league lets a request of the ability's rarity ask (requestDonateMaxCard).
                        int max = I(Newtonsoft.Json.Linq.JObject.Parse((string)cfg.Find("ConfigLeagueMatch", "rank", p.Rank)?["requestDonateMaxCard"] ?? "{}"), ADSharedUtils.GetAbilityRateById(r.abilityId).ToString().ToLower(), 1);
                        ClanChatInfo line = new ClanChatInfo { s = p.PlayFabId, n = p.Nickname, mt = me.mt, t = Now(), m = "", dInfo = new PFDonationInfo { cId = r.abilityId, cr = 0, dId = Guid.NewGuid().ToString("N"), mr = max } };
                        my.Chat.RemoveAll(x => x.s == p.PlayFabId && x.dInfo != null && x.dInfo.cId == r.abilityId);
                        my.Chat.Add(line);
                        w.Put(0); w.Put(r.abilityId); w.Put(p.Donation);
                        Bytes(w, line);
                        AfterReply = () => { foreach (string id in my.Members.Keys.Where(x => x != p.PlayFabId).ToList()) PushLocked(id, MessageFromServerType.NEW_DONATION_REQUEST, new MS_NewDonationRequest { info = line }); };
                        return ErrorCode.OK;
                    }
                    ClanChatInfo req = my.Chat.FirstOrDefault(x => x.dInfo != null && x.dInfo.dId == r.dId);
                    if (req == null || req.s == p.PlayFabId) return ErrorCode.CLAN_INVITATION_NOT_FOUND;
                    if (req.dInfo.cr >= req.dInfo.mr) return ErrorCode.CLAN_DONATION_LIMIT_PER_REQUEST;
                    if (p.Donation >= I(cfg.Find("ConfigLeagueMatch", "rank", p.Rank), "dailyDonationLimit", 60)) return ErrorCode.CLAN_DONATION_DAILY_LIMITED;
                    // The donor gives one of its own cards (the ability's exp).
                    if (!p.AbilityExp.TryGetValue(req.dInfo.cId, out int had) || had <= 0) return ErrorCode.UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP;
                    req.dInfo.cr++;
                    p.Donation++;
                    PlayerState requester = GetPlayer(req.s);
                    requester.AbilityExp[req.dInfo.cId] = (requester.AbilityExp.TryGetValue(req.dInfo.cId, out int got) ? got : 0) + 1;
                    p.AbilityExp[req.dInfo.cId] = had - 1;
                    w.Put(req.dInfo.cr); w.Put(req.dInfo.cId); w.Put(p.Donation);
                    AfterReply = () =>
                    {
                        ToClan(my, MessageFromServerType.RECEIVED_DONATED, new MS_ReceivedDonate { dId = req.dInfo.dId, numCardReceived = req.dInfo.cr });
                        PushLocked(req.s, MessageFromServerType.NOTI_UPDATE_INVENTORY, new MS_NotiUpdateInventory());
                    };
                    return ErrorCode.OK;
                }
                default:
                    return ErrorCode.INTERNAL_SERVER_ERROR;
            }
        }
    }
}
