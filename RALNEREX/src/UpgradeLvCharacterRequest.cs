/*
 * Upgrades a character by id. The response gives the character id, new level, exp and gold.
 * Execute records how much gold changed, updates the gold total and the matching inventory
 * character, then logs and reports the spend when a config record exists.
 */
using UnityEngine;
using LiteNetLib.Utils;
using RALNEREX.UnityNetwork;
using RALNEREX.PFLog;


public class UpgradeLvCharacterRequest : SGUBaseRequest
{
	public int charId;
	public UpgradeLvCharacterRequest(int _charId)
	{
		charId = _charId;
		RequestType = RequestType.UPGRADE_LV_CHARACTER;
	}
}

public class UpgradeLvCharacterResponse : SGUBaseReceiveResponse
{
	public int charId;
	public int newCharLevel;
	public int newCharExp;
	public int newUserGold;

	public UpgradeLvCharacterResponse(int errorCode) : base(errorCode)
	{
	}

    public override void Read(NetDataReader reader)
    {
		charId = reader.GetInt();
		newCharLevel = reader.GetInt();
		newCharExp = reader.GetInt();
        newUserGold = reader.GetInt();
    }

	public override void Execute()
	{
		// This is taken before the overwrite. For example, gold 900 and newUserGold 600 give 300,
		// which is reported as the coin spend.
		int _diffValue = Mathf.Abs(SGPlayersManager.PlayerMe.Property.Gold - newUserGold);

		SGPlayersManager.PlayerMe.Property.Gold = newUserGold;

		// The inventory must already hold a character with charId, because the result is used
		// below without a null check.
		PlayerCharacter _character = SGPlayersManager.PlayerMe.Inventory.listCharacters.Find(
			delegate(PlayerCharacter p)
			{
				return p.id == charId;
			}
		);

		_character.level = newCharLevel;
		_character.exp = newCharExp;

		ConfigCharacterRecord _config = SGConfigManager.configCharacter.GetCharacterByID(charId);
		if(_config != null)
		{
			RALNEREX.PFLog.LogEvent.CharacterLevelUp(_config.displayName, newCharLevel);
			ADAnalytic.CharacterLevelUp(newCharLevel, charId);
			ADAnalytic.SpendVirtualCurrency("Level Up Character", charId.ToString(), _config.displayName, "GO", "Coin", _diffValue);
		}
	}
}
