/*
 * Swaps one opponent in the stored list for a new one. Read takes the new gold total, a price
 * index, the game mode, the list position to replace, the new and old ids, and the new opponent's
 * profile. An optional equipped-item list follows. Execute sets the gold and a NORMAL battle type.
 * Then, for the auto or manual mode, it writes the new id at idxReplace and moves the details
 * entry from the old id to the new one.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;

public class ReplaceOpponentResponse : SGUBaseReceiveResponse
{
    public int userGold;
    public int idxGoldPrice;
    public int gameMode;
    public int idxReplace;
    public string newPFId;
    public string oldPFId;
    public string displayName;
    public string clanName;
    public int level;
    public int rank;
    public int rankingPoint;
    public int badgeId;
    public List<GeneralItemEquipped> listItemIds;

    public ReplaceOpponentResponse(int errorCode) : base(errorCode)
    {
    }


    public override void Read(NetDataReader reader)
    {
        userGold = reader.GetInt();
        idxGoldPrice = reader.GetInt();
        gameMode = reader.GetInt();
        idxReplace = reader.GetInt();
        newPFId = reader.GetString();
        oldPFId = reader.GetString();
        displayName = reader.GetString();
        clanName = reader.GetString();
        level = reader.GetInt();
        rank = reader.GetInt();
        rankingPoint = reader.GetInt();
        badgeId = reader.GetInt();

        if (reader.AvailableBytes > 0)
            listItemIds = SerializeData.FromBinary<List<GeneralItemEquipped>>(reader.GetBytesWithLength());
    }


    public override void Execute()
    {
        SGPlayersManager.PlayerMe.Property.Gold = userGold;
        GameModeManager.battleType = BattleType.NORMAL;

        if (gameMode == (int) GameMode.VS_1_1_AUTO)
        {
            // idxReplace must fall within the stored pfIds list, which the claim or refresh
            // replies fill.
            SGPlayersManager.PlayerMe.opponents.pfIds[idxReplace] = newPFId;
            SGPlayersManager.PlayerMe.opponentDataDetails.Remove(oldPFId);
            // The new entry is built from nickname, clan, level and rank only, so its other detail
            // fields keep their defaults.
            SGPlayersManager.PlayerMe.opponentDataDetails[newPFId] = new OpponentDataDetail
            {
                nickname = displayName,
                clanName = clanName,
                level = level,
                rank = rank
            };
        }
        else if (gameMode == (int) GameMode.VS_1_1_MANUAL)
        {
            SGPlayersManager.PlayerMe.opponentsManual.pfIds[idxReplace] = newPFId;
            SGPlayersManager.PlayerMe.opponentManualDataDetails.Remove(oldPFId);
            SGPlayersManager.PlayerMe.opponentManualDataDetails[newPFId] = new OpponentDataDetail
            {
                nickname = displayName,
                clanName = clanName,
                level = level,
                rank = rank
            };
        }
    }
}
