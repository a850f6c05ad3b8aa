/*
 * Runs a card-picking skill. Casting finds the caster's "PickASpell" child, shows its first child
 * card and restarts it. Performing starts ChangeCard, which after a delay reads the card's
 * currentCard index and passes it to the caster's controller. currentCard is a one-shot trigger
 * shared by ChangeCard, Update and Action: Update runs Action once as soon as the index is no
 * longer -1, provided caster and target can still act. Action loads the controller with hit data
 * for card 0, 1 or 2. It then waits until the controller clears every card flag, hides the card
 * and raises hideChangeCard.
 */
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class PickASpellSkill : BaseSkill
{
	public AudioClip performYellowSoundClip;
	public AudioClip performBlueSoundClip;
	public AudioClip changeCardSoundClip;

	[SerializeField] GameObject blueCard;

	public float dealDamage = 200f;
	public float percentHealHP = 50f;
	public float timeChangeCard = 3f;
	private BaseController selfController;
	private Transform card;
	private int currentCard;
	private Transform cardTransform;

	public GameObject effectHitYellowCard;
	public GameObject effectHitBlueCard;

	public override void LoadStatDefault()
	{
		base.LoadStatDefault();

		specification.Add("cooldown", Math.Round((double)timeCooldown,1).ToString());
	}

	protected override void OnCastingSkill()
    {
        base.OnCastingSkill();

		if(IsCasting && skillEffect.onCastingFx != null)
		{
			Instantiate(skillEffect.onCastingFx);
		}

		// Damage is read again from the ability stat config for this id and level on each cast, so
		// baseDamage follows the current level.
		Dictionary<string, BaseStat> statsByAbilityId = SGConfigManager.configAbilityStats.GetConfigByid(id).GetDicStatByLevel(level);
		BaseStat tempDamage = statsByAbilityId[StatAbilityAndEquipment.Damage];
		baseDamage = (int)tempDamage.Value;

		if(changeCardSoundClip != null)
			SfxController.Sound.PlayOneShotReplay(changeCardSoundClip);
		
		// Only direct children are scanned. If more than one is named "PickASpell", the last one
		// wins. The GetChild lookup below needs at least one match.
		foreach (Transform child in actTargetInfo.self.transform)
		{
			if (child.name == "PickASpell")
			{
				cardTransform = child;
			}
		}

		selfController = actTargetInfo.self.GetComponent<BaseController>();
		card = cardTransform.GetChild(0);

		card.gameObject.SetActive(true);
		// Unity runs Start only once by itself and does not run it again when the object is
		// reactivated. Calling it directly repeats the card's initialisation on every cast.
		card.GetComponent<PickASpellCard>().Start();

		selfController.startChangeCard = true;
		// -1 means no card is picked yet, and Update ignores the skill while it stays at this
		// value.
		currentCard = -1;
	}

	protected override void OnPerformSkill()
	{
		StartCoroutine(ChangeCard());
	}

	IEnumerator ChangeCard()
	{
		// The card cycles for timeChangeCard seconds (3 by default) before the pick is locked in.
		yield return new WaitForSeconds(timeChangeCard);

		var ownerCtrl = actTargetInfo.self.GetComponent<BaseController>();

		if(animPerformInfo != null && animPerformInfo.Length > 0)
			ownerCtrl.Character.OnAboutUseSkill(this, true); 
		
		// Stopping the card's coroutines freezes its currentCard, which is read on the next line.
		card.GetComponent<PickASpellCard>().StopAllCoroutines();

		currentCard = card.GetComponent<PickASpellCard>().currentCard;
		selfController.stopChangeCard = true;
		selfController.currentCard = currentCard;
	}

	IEnumerator Action()
	{
		switch (currentCard)
		{
			// Card 0 is the red card. Base damage plus the caster's atkDamage is scaled by each
			// active modifier in turn. For example, 100 + 50 = 150; with damageDealLivingShadow 60
			// that becomes round(0.6 × 150) = 90; with percentDividedWeStand 50 as well it becomes
			// 45.
			case 0:
				int dmg = baseDamage + (int)actTargetInfo.self.GetComponent<BaseController>().Character.totalAttr.atkDamage;

				if (selfController.IsLivingShadow)
				{
					dmg = (int)Math.Round(selfController.damageDealLivingShadow / 100f * dmg);
				}

				if (selfController.IsDividedWeStand)
				{
					dmg = (int)Math.Round(selfController.percentDividedWeStand / 100f * dmg);
				}

				selfController.isPickASpellRedCard = true;
				// The red card uses status effect slot 1, while yellow uses slot 0.
				selfController.statusEffectRedCard = ConvertStatusEffect(statusEffect[1].seInstance, 1);
				selfController.effectHitRedCard = skillEffect.finishedCastFx;
				selfController.soundHitRedCard = performSoundClip;
				selfController.damageRedCard = dmg;
				selfController.radiusEffectRedCard = radius;

				break;
			// Card 1 (yellow) carries no damage, only a status effect, a hit effect and a sound.
			case 1:
				selfController.isPickASpellYellowCard = true;
				selfController.statusEffectYellowCard = ConvertStatusEffect(statusEffect[0].seInstance, 0);
				selfController.effectHitYellowCard = effectHitYellowCard;
				selfController.soundHitYellowCard = performYellowSoundClip;
			
				break;
			case 2:
				int damage = baseDamage + (int)actTargetInfo.self.GetComponent<BaseController>().Character.totalAttr.atkDamage;
				// dealDamage is a percentage of base damage plus attack, truncated to an int. For
				// example, 150 at 200 gives 300, before the modifiers below.
				int percentDealDamage = (int)(damage * dealDamage / 100);

				if (selfController.IsLivingShadow)
				{
					percentDealDamage = (int)Math.Round(selfController.damageDealLivingShadow / 100f * percentDealDamage);
				}

				if (selfController.IsDividedWeStand)
				{
					percentDealDamage = (int)Math.Round(selfController.percentDividedWeStand / 100f * percentDealDamage);
				}

				selfController.isPickASpellBlueCard = true;
				selfController.effectHitBlueCard = effectHitBlueCard;
				selfController.soundHitBlueCard = performBlueSoundClip;
				selfController.damageBlueCard = percentDealDamage;
				// The heal is percentHealHP percent of the final blue damage, so 300 at 50 gives
				// 150.
				selfController.healBlueCard = (int)Math.Round(percentDealDamage * percentHealHP / 100);

				break;
		}

		// The card stays shown until the controller clears whichever card flag was set above.
		while (selfController.isPickASpellYellowCard || selfController.isPickASpellRedCard || selfController.isPickASpellBlueCard)
		{
			yield return null;
		}

		card.gameObject.SetActive(false);

		selfController.hideChangeCard = true;
	}

	protected override void Update()
    {
        base.Update();

		// The caster must not be stunned, airborne or dead, the target must not be dead, and a
		// card must have been picked.
		if(selfController != null && actTargetInfo.targeted != null && !selfController.Character.IsStunned
			&& !selfController.Character.IsAirborne && !selfController.Character.IsDied
			&& !actTargetInfo.targeted.GetComponent<BaseCharacter>().IsDied && currentCard != -1)
		{
			StartCoroutine(Action());

			// Resetting the index at once means Action starts only once per pick, even though
			// Update runs every frame.
			currentCard = -1;
		}
	}

	protected override void OnBeInterrupted()
	{
		// Only the card is hidden. Running coroutines and the controller's card flags are left
		// unchanged.
		if (card != null)
		{
			card.gameObject.SetActive(false);
		}
	}
}
