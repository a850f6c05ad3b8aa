/*
 * Fills a character info popup from an NPC's character id and level. The config record for that id
 * supplies the avatar, name, rarity and combat stats; closing the popup hides it.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PopupTowerLevelInfo : MonoBehaviour
{
	public Image imgCharacterAvatar;
	public Text lbCharacterLevel;
	public Text lbCharacterName;
	public Text lbRarity;
	public Text lbMaxHP;
	public Text lbAtkDamage;
	public Text lbMovSpeed;
	public Text lbAtkSpeed;
	public Text lbStats;

	public void SetData(NPCData npcData)
	{
		lbStats.text = ScriptLocalization.INV_FIGHTER_STATS + " & " + ScriptLocalization.ABILITY_ABILITY;

		ConfigCharacterRecord record = SGConfigManager.configCharacter.GetCharacterByID(npcData.characterNPC.id);
		// If no record matches the id, only the stats header is updated and the other fields keep
		// whatever they showed before.
		if (record != null)
		{
			imgCharacterAvatar.sprite = SGResourceManager.GetCharacterIcon(record.avatar);
			lbCharacterLevel.text = string.Empty + npcData.characterNPC.level;
			lbCharacterName.text = LocalizationManager.GetLocalizeWithName(record.displayName);
			lbRarity.text = "   " + ADUtils.GetRarityNameLocalize(record.rarity);
			lbMaxHP.text = string.Empty + record.maxHP;
			lbAtkDamage.text = string.Empty + record.atkDamage;
			lbMovSpeed.text = string.Empty + record.movSpeed;
			lbAtkSpeed.text = string.Empty + record.atkSpeed;
		}
	}


	public void OnClickButtonClose()
	{
		SfxController.Sound.MenuBtnTap();
		gameObject.SetActive(false);
	}
}
