/*
 * Fills a reusable purchase popup from a FeatureItemParams value passed as the dialog's Parameter,
 * each time Shown runs. Shown sets the texts and sprites, chooses between a framed icon and a
 * full-size background, and shows or hides a progress bar. It also rebuilds a small pile of cloned
 * cards behind the main card. The buy callback is stored in a field so that OnClickBuy can run it
 * before the dialog hides itself.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PopupFeatureItemInfo : UIDialog
{
	/// <summary>
	/// Values that Shown reads. Currency hides the rarity label and the card pile, and changes the
	/// value prefix from "x" to "+".
	/// </summary>
	public struct FeatureItemParams
	{
		public bool Currency;
		public bool HasFrame;
		public AbilityRarity ItemRarity;
		public int CurrentValue, MaxValue, RewardValue;
		public string Caption, ItemName, ItemDescription, ItemPrice;
		public Sprite ItemSprite, ItemPriceSprite;
		public UnityAction OnClickBuyAction;

		public FeatureItemParams(bool currency, bool hasFrame, AbilityRarity itemRarity, int currentValue, int maxValue, int rewardValue, string caption, string itemName, string itemDescription, string itemPrice, Sprite itemSprite, Sprite itemPriceSprite, UnityAction onClickBuyAction)
		{
			Currency = currency;
			HasFrame = hasFrame;
			ItemRarity = itemRarity;
			CurrentValue = currentValue;
			MaxValue = maxValue;
			RewardValue = rewardValue;
			Caption = caption;
			ItemName = itemName;
			ItemDescription = itemDescription;
			ItemPrice = itemPrice;
			ItemSprite = itemSprite;
			ItemPriceSprite = itemPriceSprite;
			OnClickBuyAction = onClickBuyAction;
		}
	}

	[SerializeField] private Text txt_Caption;
	[SerializeField] private Text txt_ItemName;
	[SerializeField] private Text txt_ItemRarity;
	[SerializeField] private Text txt_ItemDescription;
	[SerializeField] private Text txt_ItemValue;
	[SerializeField] private Text txt_ItemPrice;
	[SerializeField] private Text txt_Exp;

	[SerializeField] private Image img_ItemBG;
	[SerializeField] private Image img_ItemIcon;
	[SerializeField] private Image img_ItemPriceIcon;
	[SerializeField] private Image img_ExpProgress;
	[SerializeField] private Image img_IconUp;
	[SerializeField] private Image img_ItemFrame;

	[SerializeField] private CanvasGroup can_Exp;

	[SerializeField] private GameObject go_Card;
	[SerializeField] private RectTransform[] card_stacks;
	private List<GameObject> stackCards = new List<GameObject>();

	private UnityAction OnClickBuyAction;

	private void Start() { }

	public override void Shown()
	{
		base.Shown();

		// Parameter must hold a boxed FeatureItemParams, or the unboxing cast fails.
		FeatureItemParams param = (FeatureItemParams)Parameter;
		txt_Caption.text = param.Caption;
		txt_ItemName.text = param.ItemName;
		txt_ItemRarity.text = string.Format("<color=#A682FF>{0}: {1}</color>", ScriptLocalization.UI_RARITY, ADUtils.GetAbilityRarityText(param.ItemRarity));
		txt_ItemRarity.enabled = !param.Currency;
		txt_ItemDescription.text = param.ItemDescription;
		// A currency reward of 50 shows "+50", and an item reward of 3 shows "x3".
		txt_ItemValue.text = string.Format("{0}{1}", (param.Currency ? "+" : "x"), param.RewardValue);
		txt_ItemPrice.text = param.ItemPrice;
		img_ItemPriceIcon.sprite = param.ItemPriceSprite;

		// Framed items draw the rarity background and frame with the icon on top. Unframed items
		// use the item sprite itself as the background.
		if (param.HasFrame)
		{
			img_ItemBG.sprite = SGResourceManager.GetRarityBackground(param.ItemRarity.ToString());
			img_ItemIcon.sprite = param.ItemSprite;
			img_ItemFrame.sprite = SGResourceManager.GetRarityFrames(param.ItemRarity.ToString());
			img_ItemIcon.enabled = img_ItemFrame.enabled = true;
		}
		else
		{
			img_ItemBG.sprite = param.ItemSprite;
			img_ItemIcon.enabled = img_ItemFrame.enabled = false;
		}

		OnClickBuyAction = param.OnClickBuyAction;

		// With 3 of 5 the bar reads "3/5" and fills 0.6, and the up icon appears once current
		// reaches max. When MaxValue is 0 or less, the bar keeps its old values and is hidden
		// through the group's alpha.
		if (param.MaxValue > 0)
		{
			txt_Exp.text = string.Format("{0}/{1}", param.CurrentValue, param.MaxValue);
			img_IconUp.enabled = param.CurrentValue >= param.MaxValue;
			img_ExpProgress.fillAmount = (float)param.CurrentValue / (float)param.MaxValue;
		}
		can_Exp.alpha = param.MaxValue > 0 ? 1 : 0;

		// The dialog is reused, so clones from the previous showing are destroyed before new ones
		// are made.
		for (int i = 0; i < stackCards.Count; i++)
		{
			Destroy(stackCards[i]);
		}
		stackCards.Clear();

		// Adds min(RewardValue, 3) - 1 extra cards for items: a reward of 1 adds none, 2 adds one
		// and 5 adds two. card_stacks needs one entry per extra card.
		for (int i = 1; !param.Currency && i < param.RewardValue && i < 3; i++)
		{
			var newCard = Instantiate(go_Card, go_Card.transform.parent);
			newCard.AsRectTransform().anchoredPosition = card_stacks[i - 1].anchoredPosition;
			// Moving each clone to the first sibling draws it behind the original card.
			newCard.transform.SetAsFirstSibling();
			stackCards.Add(newCard);
		}
	}

	public void OnClickBuy()
	{
		SfxController.Sound.BtnConfirm();
		// The callback runs before the dialog hides. The silent close avoids a cancel sound after
		// the confirm sound.
		if (OnClickBuyAction != null)
			OnClickBuyAction.Invoke();
		OnClickCloseNoSound();
	}

	public void OnClickClose()
	{
		SfxController.Sound.BtnCancel();
		UIManager.HideDialog(UIDialogName.PopupFeatureItemInfo);
	}

	public void OnClickCloseNoSound()
	{
		UIManager.HideDialog(UIDialogName.PopupFeatureItemInfo);
	}
}
