/*
 * Fills a scrollable list with one shield item per configured shield record, reusing existing
 * child items and instantiating the hidden prefab only when more are needed. Each item shows its
 * translated title, its gem and gold prices, and either its remaining cooldown or its base
 * cooldown. Showing the dialog also hides the menu character, and hiding it restores the
 * character.
 */
using System;
using UnityEngine;

public class PopupShield : UIDialog
{
	public GameObject content;
	public ShieldItemComp shieldPrefab;

	public override void Init()
	{
		base.Init();
		shieldPrefab.gameObject.SetActive(false);
	}

	public override void Shown()
	{
		base.Shown();
		ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveCharacter(false);
		LoadShieldComp();
	}

	public override void Hidden()
	{
		base.Hidden();
		ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveCharacter(true);
	}

	void LoadShieldComp()
	{
		var numberShieldLoaded = 0;
		for (var i = 0; i < SGConfigManager.configShield.Records.Count; i++)
		{
			var config = SGConfigManager.configShield.Records[i];
			ShieldItemComp item = null;
			// Children are reused by index, so a new item is cloned only when records outnumber
			// existing children.
			if (i < content.transform.childCount)
			{
				item = content.transform.GetChild(i).GetComponent<ShieldItemComp>();
			}
			else
			{
				var go = SGGameObjectUtils.LoadGameObject(content.transform, shieldPrefab.gameObject);
				item = go.GetComponent<ShieldItemComp>();
			}
			item.itemId = SGConfigManager.configShield.Records[i].id;
			item.goldPrice = config.goldPrice;
			item.gemPrice = config.gemPrice;
			var title = config.title;
			var titleParam = config.titleParam.Split(';');
			if (titleParam != null && titleParam.Length > 0)
			{
				try
				{
					// The titleParam values fill placeholders in the translation. If the
					// translation refers to more placeholders than are given, string.Format throws
					// and the plain translation is shown instead.
					item.lbTitle.text = string.Format(I2.Loc.LocalizationManager.GetTranslation(title), titleParam);
				}
				catch (Exception)
				{
					item.lbTitle.text = I2.Loc.LocalizationManager.GetTranslation(title);
				}
			}
			else{
				item.lbTitle.text = I2.Loc.LocalizationManager.GetTranslation(title);
			}
			item.lbPriceGem.gameObject.SetActive(config.gemPrice > 0);
			item.lbPriceGem.text = config.gemPrice.ToString();
			item.lbPriceGold.gameObject.SetActive(config.goldPrice > 0);
			item.lbPriceGold.text = config.goldPrice.ToString();
			var secondsLeft = 0;
			// Cooldowns above 24 hours are shown in days. For example, 48 shows "2 days", while
			// exactly 24 still shows hours.
			string cdtimeItem = config.timeCooldownByHour > 24 ? (config.timeCooldownByHour / 24) + " " + I2.Loc.ScriptLocalization.UI_DAY : config.timeCooldownByHour + " " + I2.Loc.ScriptLocalization.UI_HOUR;
			if (SGPlayersManager.PlayerMe.Inventory.shields.ContainsKey(item.itemId))
			{
				var expireTime = SGPlayersManager.PlayerMe.Inventory.shields[item.itemId];

				var expireTimeResult = GlobalTimer.timeServer;
				// On a failed parse, TryParse sets the out value to DateTime.MinValue, replacing
				// the server-time preset.
				DateTime.TryParse(expireTime, out expireTimeResult);
				secondsLeft = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, expireTimeResult);
				item.lbCooldown.text = secondsLeft > 0 ? string.Format(I2.Loc.ScriptLocalization.SHOP_AVAILABLE_IN + "\n{0}", Utils.GetStringTimeByTotalSeconds(secondsLeft)) : string.Format(I2.Loc.ScriptLocalization.SHIELD_COOLDOWN + "\n  {0}", cdtimeItem);
			}
			else
			{
				item.lbCooldown.text = string.Format(I2.Loc.ScriptLocalization.SHIELD_COOLDOWN + "\n  {0}", cdtimeItem);
			}
			// The cooldown border shows only while time remains, and secondsLeft stays 0 for
			// shields not in the inventory.
			item.borderCooldown.SetActive(secondsLeft > 0);
			item.gameObject.SetActive(true);
			numberShieldLoaded += 1;
		}

		// Leftover children beyond the record count are hidden. For example, 5 children and 3
		// records hide children 3 and 4.
		for(int i = numberShieldLoaded; i < content.transform.childCount; i++)
		{
            content.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
