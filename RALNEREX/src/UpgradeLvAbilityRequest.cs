/*
 * Upgrades an ability by item id. The response reads the item id, level, exp, new gold value, new
 * account exp and, if bytes remain, level-up info. Execute works out the gold and exp differences
 * from the old local values, then writes the new values. It applies any level-up gem reward and
 * level, and logs the upgrade when the ability is found.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using RALNEREX.PFLog;


public class UpgradeLvAbilityRequest : SGUBaseRequest
{
	public int ItemID;

	public UpgradeLvAbilityRequest(int _itemID)
	{
        Debug.LogWarning("UpgradeLvAbilityRequest client");
		ItemID = _itemID;
		RequestType = RequestType.UPGRADE_LV_ABILITY;
	}
}

public class UpgradeLvAbilityResponse : SGUBaseReceiveResponse
{
	public int ItemId;
	public int Item_Level;
	public int Item_Exp;
	public int Coin;
	public int userExp;
	public PFAccountLevelChangedInfo levelChangedInfo;

	public UpgradeLvAbilityResponse(int errorCode) : base(errorCode)
	{
	}

	public override void Read(NetDataReader reader)
	{
		ItemId = reader.GetInt();
		Item_Level = reader.GetInt();
		Item_Exp = reader.GetInt();
		Coin = reader.GetInt();
        userExp = reader.GetInt();

        // Level-up info is present only when bytes remain after the five ints. Otherwise it stays
        // null, and Execute skips the level-up branch.
        if (reader.AvailableBytes > 0)
            levelChangedInfo = SerializeData.FromBinary<PFAccountLevelChangedInfo>(reader.GetBytesWithLength());
    }

	public override void Execute()
    {
		// The gold spent is measured from the old local gold, then Coin is written back as
		// the new local gold. For example, gold 500 and Coin 350 give 150.
		int _diffValue = Mathf.Abs(SGPlayersManager.PlayerMe.Property.Gold - Coin);
		SGPlayersManager.PlayerMe.Property.Gold = Coin;

        // This must be taken before Exp is overwritten below. For example, old exp 1200 and
        // userExp 1500 give 300.
        int expDiff = Mathf.Abs(userExp - SGPlayersManager.PlayerMe.Property.Exp);
        if(levelChangedInfo != null)
        {
            Debug.LogWarning("Level changed ne");

            Debug.Log("newLevel = " + levelChangedInfo.newLevel);
            Debug.Log("gemReward = " + levelChangedInfo.gemReward);
            // The reward is added to the current gem total rather than replacing it.
            SGPlayersManager.PlayerMe.Property.Gem = SGPlayersManager.PlayerMe.Property.Gem + levelChangedInfo.gemReward;
            // The info is stored on PopupAccountLevelUp so the level-up popup can read it.
            PopupAccountLevelUp.levelUpContent = levelChangedInfo;
            SGPlayersManager.PlayerMe.Level = levelChangedInfo.newLevel;
        }

        SGPlayersManager.PlayerMe.Property.Exp = userExp;

        // Logging and analytics run only when the ability id is found. The gold, exp and level
        // changes above happen either way.
        BaseSkill _ability = SGResourceManager.GetAbilityByID(ItemId);
		if(_ability != null)
		{
			RALNEREX.PFLog.LogEvent.UpgradeAbility(_ability.displayName, Item_Level);
			ADAnalytic.AbilityUpgrade(ItemId, Item_Level, _diffValue, expDiff);
		}
	}
}
