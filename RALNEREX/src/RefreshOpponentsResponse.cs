/*
 * Replaces the opponent list for one game mode after a refresh. Read takes the game mode and the
 * new gem total, then the list header and twelve parallel arrays in fixed order. Execute
 * overwrites the gems and copies the header, results, revenge counts and ids into a new list
 * record. It then builds a details entry per opponent id, and stores both under the auto or manual
 * mode with that mode's refresh countdown.
 */
using RALNEREX.UnityNetwork;
using LiteNetLib.Utils;
using System.Linq;
using System.Collections.Generic;

public class RefreshOpponentsResponse : SGUBaseReceiveResponse
{
    public int gameMode;
    public int userGem;

    //Opponents Modifier
    public int idx;
    public int totalWin;
    public string timeRefresh;
    public int[] results;
    public int[] countRevenges;
    public string[] pfIds;
    public string[] nicknames;
    public string[] clanNames;
    public int[] levels;
    public int[] ranks;
    public int[] rankPoints;
    public int[] charIds;
    public int[] charLevels;
    public string[] abilities;
    public string[] items;

    public RefreshOpponentsResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        gameMode = reader.GetInt();
        userGem = reader.GetInt();

        //Opponents Modifier
        idx = reader.GetInt();
        totalWin = reader.GetInt();
        timeRefresh = reader.GetString();
        // countRevenges sits between results and pfIds; the order must match the writer, or every
        // later field is misread.
        results = reader.GetIntArray();
        countRevenges = reader.GetIntArray();
        pfIds = reader.GetStringArray();
        nicknames = reader.GetStringArray();
        clanNames = reader.GetStringArray();
        levels = reader.GetIntArray();
        ranks = reader.GetIntArray();
        rankPoints = reader.GetIntArray();
        charIds = reader.GetIntArray();
        charLevels = reader.GetIntArray();
        abilities = reader.GetStringArray();
        items = reader.GetStringArray();
    }


    public override void Execute()
    {
        // Gems are replaced with the received total before the list is rebuilt.
        SGPlayersManager.PlayerMe.Property.Gem = userGem;

        //Updating new Oponnents list
        PFListOpponent opponentModifier = new PFListOpponent();
        opponentModifier.idx = idx;
        opponentModifier.totalWin = totalWin;
        opponentModifier.timeRefresh = timeRefresh;
        opponentModifier.results = results.ToList();
        opponentModifier.countRevenges = countRevenges.ToList();
        opponentModifier.pfIds = pfIds.ToList();

        var opponentDetail = new Dictionary<string, OpponentDataDetail>();
        // Every detail array must be at least as long as pfIds, and entry i of each array belongs
        // to pfIds[i]. Example: pfIds of length 3 reads indexes 0 to 2 of all nine detail arrays.
        for (int i = 0; i < pfIds.Length; i++)
        {
            opponentDetail[pfIds[i]] = new OpponentDataDetail
            {
                nickname = nicknames[i],
                clanName = clanNames[i],
                level = levels[i],
                rank = ranks[i],
                rankPoint = rankPoints[i],
                charId = charIds[i],
                charLevel = charLevels[i],
                abilities = abilities[i],
                items = items[i]
            };
        }

        // A gameMode other than the two 1v1 modes stores nothing here, though the gems were
        // already updated.
        if (gameMode == (int)GameMode.VS_1_1_AUTO)
        {
            SGPlayersManager.PlayerMe.opponents = opponentModifier;
            SGPlayersManager.PlayerMe.opponentDataDetails = opponentDetail;
            GlobalTimer.SetTimeRefreshListOpponentCountdown(timeRefresh);
        }
        else if (gameMode == (int)GameMode.VS_1_1_MANUAL)
        {
            SGPlayersManager.PlayerMe.opponentsManual = opponentModifier;
            SGPlayersManager.PlayerMe.opponentManualDataDetails = opponentDetail;
            GlobalTimer.SetTimeRefreshListOpponentManualCountdown(timeRefresh);
        }
        
    }
}
