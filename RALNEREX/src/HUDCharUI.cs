/*
 * Drives the battle HUD panel for one fighter. SetCharUI binds a BaseCharacter and fills in the
 * name, HP, avatar, level, rank and skill slots. It also hands each skill slot the cooldown Image,
 * Text and Animator from its UI slot, then builds the skill descriptions from config tables.
 * Update runs every frame: it lets a second HP bar trail the real one and mirrors the controller's
 * cooldown points. Status effect icons are cached by effect id and reused. Unless
 * SkillCooldownManager uses its default behavior, the skill slots sit in a queue that rotates
 * whenever a skill starts cooldown, and the slots are laid out again along a line after each
 * rotation.
 */
using Pathfinding.Serialization.JsonFx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;


public class HUDCharUI : MonoBehaviour
{

	public Action OnInitUserDataComplete;
	/// <summary>
	/// Amount taken off the trailing HP bar each frame, so the speed depends on frame rate: at
	/// 0.01, a drop from 1.0 to 0.5 takes 50 frames.
	/// </summary>
	public float SpeedAnimeHP = 0.01f;
	
	#region playerInfo
	public Text lbTitle;
	public Text lbNickname;
	public Text lbMaxHP;
	public Text lbCurrentHP;
	public Image iconRank;
	public Image iconClan;
	public Image imgAvatar;
	public List<SlotSkillComp> listSkillUI;
	public Image fillHP;
	/// <summary>
	/// Trailing bar drawn behind fillHP; Update moves it toward fillHP to show recent damage.
	/// </summary>
	public Image fillHP2;
	public Transform effectIconParent;
	public EffectIconComp effectIconPrefab;
	private int maxHP;
	public Text lbLevel;
	public Text lbRankPoint;
	public List<GameObject> listDescriptionObj;


    public List<GameObject> listArrowObj;
    public GameObject StatusEffectObj;
    public RawImage iconStatusEffect;
    public Text lbStatusEffect;

    private int currentStatusEffectId;

    /// <summary>
    /// Effect icon objects keyed by effect id, so a repeated effect re-activates its old icon
    /// instead of creating a new one.
    /// </summary>
    private Dictionary<int, GameObject> dictEffectIcons = new Dictionary<int, GameObject>();

	/// <summary>
	/// Armed flag so the "InnatePowerFull" animation fires once each time the gauge reaches full;
	/// it is re-armed when the gauge drops below full.
	/// </summary>
	private bool triggerInnatePowerFull = true;
    /// <summary>
    /// Set by the first skill loop in SetCharUI when an innate skill is found; later non-innate
    /// slots then move down one UI index.
    /// </summary>
    private bool haveInnateSkill = false;

    #endregion
    #region innatepower
    public GameObject innatePower;
	public Image innatePowerSlider;
	
	public Image innateSkill;

	public Sprite notFullInnate;
    public Sprite fullInnate;
	#endregion
	
	public List<GameObject> Objs_Skills;
	public Image img_cooldownPoint;
	public Text txt_cooldownPoint;
	
	bool ownerIsPlayer;
	
	BaseCharacter ownerCharacter;
	
	/// <summary>
	/// Skill slots in display order; the front item is the highlighted slot. Rotation moves the
	/// front item to the back.
	/// </summary>
	Queue<SlotClient> slotsAnim = new Queue<SlotClient>();
	/// <summary>
	/// First and last come from the ends of Objs_Skills; step is the even spacing between them used
	/// to lay out the queue.
	/// </summary>
	Vector2 anchorSlotFirst, anchorSlotLast, anchorSlotStep;
	int numberOfEquippedSlots;
	
	void Update ()
	{
        // Giam mau
        if ( fillHP != null && fillHP2 != null && fillHP.fillAmount != fillHP2.fillAmount)
	    {
	        // On a heal the trailing bar snaps up at once. It only drains slowly on damage, and if
	        // it drains past fillHP this branch catches it on the next frame.
	        if (fillHP.fillAmount > fillHP2.fillAmount)
	        {
	            fillHP2.fillAmount = fillHP.fillAmount;
	        }
	        else
	        {
	            fillHP2.fillAmount -= SpeedAnimeHP;
	        }
	    }

		// Returns at once until SetCharUI has set ownerCharacter.
		UpdateCooldownPoint ();
	}
	
	public void SetCharUI (BaseCharacter _character, bool isPlayer = false)
	{
		ownerCharacter = _character;
		ownerIsPlayer = isPlayer;
		// In auto 1v1 mode, a character with any skill slots gets the localized auto title.
		if (GameModeManager.Instance.gameMode == GameMode.VS_1_1_AUTO && _character.Controller.skillSlots.Count > 0)
		{
			lbTitle.text = I2.Loc.ScriptLocalization.UI_AUTO;
			lbTitle.gameObject.SetActive (true);
		}
		// Caches max HP for later use; SetHP takes its own maxHP argument and does not update this
		// field.
		maxHP = _character.totalAttr.maxHP;
		lbMaxHP.text = maxHP.ToString ();
		lbCurrentHP.text = _character.currentHP.ToString ();
		if (lbNickname != null)
		{
			lbNickname.text = _character.nickName;
		}
		var recordChar = SGConfigManager.configCharacter.GetCharacterByID (_character.characterId);
		if (imgAvatar != null)
		{
			// The avatar sprite uses the config avatar name with "_low" appended.
			imgAvatar.sprite = SGResourceManager.GetCharacterIcon (recordChar.avatar + "_low");
		}
		
		if (SceneName.IsBattleScene)
		{
			if (isPlayer)
			{
				// In a live match, level and rank come from the current player records; in a
				// replay, they come from the replay log's player or challenger info.
				if (!MatchTypeManager.Instance.IsReplayMatch)
				{
					if (lbLevel != null)
						lbLevel.text = "" + SGPlayersManager.PlayerMe.Level;
					if (lbRankPoint != null)
						lbRankPoint.text = "" + SGPlayersManager.PlayerMe.RankPoint;

					iconRank.sprite = SGResourceManager.LoadIconRankMini (SGPlayersManager.PlayerMe.Rank);
				}
				else
				{
					var dataLog = MatchTypeManager.Instance.replayDetails.playerInfo;
					if (lbLevel != null)
						lbLevel.text = "" + dataLog.lv;
					if (lbRankPoint != null)
						lbRankPoint.text = "" + dataLog.rp;
					iconRank.sprite = SGResourceManager.LoadIconRankMini (dataLog.lr);
				}
			}
			else
			{
				if (!MatchTypeManager.Instance.IsReplayMatch)
				{
					if (lbLevel != null)
						lbLevel.text = "" + SGPlayersManager.Challenger.Level;
					if (lbRankPoint != null)
						lbRankPoint.text = "" + SGPlayersManager.Challenger.RankPoint;
					iconRank.sprite = SGResourceManager.LoadIconRankMini (SGPlayersManager.Challenger.Rank);
				}
				else
				{
					var dataLog = MatchTypeManager.Instance.replayDetails.challengerInfo;
					if (lbLevel != null)
						lbLevel.text = "" + dataLog.lv;
					if (lbRankPoint != null)
						lbRankPoint.text = "" + dataLog.rp;
					iconRank.sprite = SGResourceManager.LoadIconRankMini (dataLog.lr);
				}
			}
		}
		
		
		int maxId = -1;
		// Skill slots without a skill are skipped. Innate skills go to the separate innateSkill
		// image, and every other skill fills a listSkillUI slot.
		for (var i = 0; i < _character.Controller.skillSlots.Count; i++)
		{
			if (_character.Controller.skillSlots [i].Skill == null)
				continue;
			
			if (_character.Controller.skillSlots [i].Skill.targetType != AbilityTargetType.Innate)
			{
				int tempIndex = i;
				// An innate skill met earlier in the list takes no UI slot, so later skills shift
				// down one: slots [Innate, A, B] put A in UI slot 0 and B in UI slot 1.
				if (haveInnateSkill)
                    tempIndex--;

				listSkillUI [tempIndex].icon.sprite = _character.Controller.skillSlots [i].Skill.GetSpriteIcon;
				listSkillUI [tempIndex].imgCooldown.sprite = _character.Controller.skillSlots [i].Skill.GetCooldownIcon;
				listSkillUI [tempIndex].id = _character.Controller.skillSlots [i].Skill.id;
				listSkillUI [tempIndex].targetType = _character.Controller.skillSlots [i].Skill.targetType;

                
                // Each UI slot must have an Image as child 0 and a Text as child 1; an Animator on
                // child 2 is optional. The skill slot keeps these references to draw its own
                // cooldown.
                _character.Controller.skillSlots [i].fillCooldown = listSkillUI [tempIndex].transform.GetChild (0).GetComponent<Image> ();
				_character.Controller.skillSlots [i].txtCooldown = listSkillUI [tempIndex].transform.GetChild (1).GetComponent<Text> ();
				if (listSkillUI [tempIndex].transform.childCount > 2
                    && listSkillUI [tempIndex].transform.GetChild (2) != null)
				{
					_character.Controller.skillSlots [i].animCooldown = listSkillUI [tempIndex].transform.GetChild (2).GetComponent<Animator> ();
				}
				_character.Controller.skillSlots [i].animScale = listSkillUI [tempIndex].transform.GetComponent<Animator> ();
				
				maxId = tempIndex;
				listSkillUI [tempIndex].gameObject.SetActive (true);
				
				// Subscribes the UI slot to the skill's cast event so it can react when the skill
				// is cast.
				_character.Controller.skillSlots [i].Skill.OnSkillCasting += listSkillUI [tempIndex].OnSkillCasting;
			}
			else
			{
				haveInnateSkill = true;
				innateSkill.sprite = _character.Controller.skillSlots [i].Skill.GetSpriteIcon;
			}
        }
		
		// A second pass fills the description panels. By now haveInnateSkill covers the whole slot
		// list, so every slot after the first moves down one when any innate skill exists.
		for (var i = 0; i < _character.Controller.skillSlots.Count; i++)
		{
			if (_character.Controller.skillSlots [i].Skill != null)
			{
				if (_character.Controller.skillSlots [i].Skill.targetType != AbilityTargetType.Innate)
				{
					int tempIndex = i;
                    if (i > 0 && (haveInnateSkill))
                        tempIndex--;

                    DescriptionAbilityBattle desc_ablity = listDescriptionObj[tempIndex].GetComponentInChildren<DescriptionAbilityBattle>();
					
					desc_ablity.lbAbilityDisplayName.text = I2.Loc.LocalizationManager.GetLocalizeWithName (_character.Controller.skillSlots [i].Skill.displayName);
					if(desc_ablity.lbAbilityLevel != null) 
						desc_ablity.lbAbilityLevel.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + _character.Controller.skillSlots [i].Skill.level;
					desc_ablity.lbAbilityDescription.text = I2.Loc.LocalizationManager.GetLocalizeWithDesc(_character.Controller.skillSlots[i].Skill.displayName);
					
					// Pads the description with a blank line before and after, ahead of the stat
					// lines appended below.
					desc_ablity.lbAbilityDescription.text = string.Format("\n{0}\n", desc_ablity.lbAbilityDescription.text);
					
					ConfigAbilityStatBattleRecord recordAbilityDesc = SGConfigManager.configAbilityStatBattle.GetConfigById (_character.Controller.skillSlots [i].Skill.id);
					if (recordAbilityDesc != null)
					{
						ConfigAbilityStatsRecord recordAbilityStat = SGConfigManager.configAbilityStats.GetConfigByid (_character.Controller.skillSlots [i].Skill.id);
						for (int j = 0; j < recordAbilityDesc.GetListStats ().Count; j++)
						{
							// A "-1" entry ends the list of stats to show for this ability.
							if (recordAbilityDesc.GetListStats () [j].Equals ("-1"))
								break;
							string nameStat = recordAbilityDesc.GetListStats () [j];
							if (!_character.Controller.skillSlots [i].Skill.isSummmon)
							{
								Dictionary<string, BaseStat> dicStat = recordAbilityStat.GetDicStatByLevel (_character.Controller.skillSlots [i].Skill.level);

								if (dicStat.ContainsKey (nameStat))
								{
									// A table value of -1 means the number comes from the skill's
									// specification dictionary instead, which is filled with
									// defaults first if it is empty.
									if (dicStat [nameStat].Value != -1)
									{
										desc_ablity.lbAbilityDescription.text = String.Format ("{0} \n{1}: <color=#FFFFFF>{2}</color>", desc_ablity.lbAbilityDescription.text, 
											I2.Loc.LocalizationManager.GetLocalizeWithInvKey (nameStat), dicStat [nameStat].Value.ToString ());
									}
									else
									{
										if(_character.Controller.skillSlots [i].Skill.specification.Count == 0){
                                            _character.Controller.skillSlots[i].Skill.LoadStatDefault();
										}
										desc_ablity.lbAbilityDescription.text = string.Format("{0} \n{1}: <color=#FFFFFF>{2}</color>", desc_ablity.lbAbilityDescription.text, 
											I2.Loc.LocalizationManager.GetLocalizeWithInvKey (nameStat), _character.Controller.skillSlots [i].Skill.specification[nameStat]);
									}

										
								
								}
							}
							else
							{
								// Summon skills read their stats from the per-level summon table
								// rather than the ability stat table.
								SummonStat dicStat = recordAbilityStat.GetDicStatSummonByLevel (_character.Controller.skillSlots [i].Skill.level);
								if (dicStat.summon != null && dicStat.summon.ContainsKey (nameStat))
								{
									if (dicStat.summon [nameStat].Value != -1)
									{
										desc_ablity.lbAbilityDescription.text = String.Format ("{0} \n{1}: <color=#FFFFFF>{2}</color>", desc_ablity.lbAbilityDescription.text, 
											I2.Loc.LocalizationManager.GetLocalizeWithInvKey (nameStat), dicStat.summon [nameStat].Value.ToString ());
									}
									else
									{
										if(_character.Controller.skillSlots [i].Skill.specification.Count == 0){
                                            _character.Controller.skillSlots[i].Skill.LoadStatDefault();
										}
										desc_ablity.lbAbilityDescription.text = string.Format("{0} \n{1}: <color=#FFFFFF>{2}</color>", desc_ablity.lbAbilityDescription.text, 
											I2.Loc.LocalizationManager.GetLocalizeWithInvKey (nameStat), _character.Controller.skillSlots [i].Skill.specification[nameStat]);
									}

										
								
								}
							}
						}
					}
				}
			}
		}
		// The slot animation queue is built only after the UI slots have their skill ids and
		// target types, which it reads.
		SetupSkillSlotAnim();
		if (OnInitUserDataComplete != null) {
			OnInitUserDataComplete ();
		}
	}
	
	#region innatePower
	
	/// <summary>
	/// Fills the innate gauge; percent is a fraction where 1 or more counts as full, which also
	/// swaps in the full sprite.
	/// </summary>
	public void SetInnatePowerValue (float percent)
	{
		innatePower.SetActive (true);

		innatePowerSlider.fillAmount = percent;

        innatePowerSlider.sprite = innatePowerSlider.fillAmount >= 1f ? fullInnate : notFullInnate;
		 
		if (percent >= 1f)
		{
			if (triggerInnatePowerFull)
			{
				triggerInnatePowerFull = false;
				innatePower.GetComponent<Animator> ().SetTrigger ("InnatePowerFull");
			}
		}
		else
		{
			triggerInnatePowerFull = true;
		}
	}
	#endregion
	
	public void HideAllDescription ()
	{
		for (int i = 0; i < listDescriptionObj.Count; i++)
		{
			listDescriptionObj [i].SetActive (false);
		}
	}
	
	/// <summary>
	/// Clamps current HP to the range 0 to maxHP, so 120 of 100 shows as 100 with a full bar and -5
	/// shows as 0.
	/// </summary>
	public void SetHP (int currentHP, int maxHP)
	{

		currentHP = Mathf.Clamp (currentHP, 0, maxHP);

		fillHP.fillAmount = (float)currentHP / (float)maxHP;
		lbCurrentHP.text = currentHP.ToString ();
		lbMaxHP.text = maxHP.ToString ();
	}
	
	/// <summary>
	/// The status panel always shows the most recently added effect. Its id is recorded so that
	/// hiding that effect closes the panel.
	/// </summary>
	public void AddEffectIcon (int id, Texture2D tex, string displayName)
	{
		if (dictEffectIcons.ContainsKey (id))
		{
			dictEffectIcons [id].gameObject.SetActive (true);
		}
		else
		{
			GameObject obj = Instantiate (effectIconPrefab.gameObject);
			obj.transform.SetParent (effectIconParent);
			obj.GetComponent<EffectIconComp> ().icon.texture = tex;
			obj.SetActive (true);
			dictEffectIcons.Add (id, obj);
		}
		if (iconStatusEffect != null && lbStatusEffect != null && StatusEffectObj != null) {
            iconStatusEffect.texture = tex;
            lbStatusEffect.text = "" + displayName;

            currentStatusEffectId = id;
						if(!StatusEffectObj.activeInHierarchy)
							StatusEffectObj.SetActive(true);
        }
	}
	
	/// <summary>
	/// Closes the status panel only for the effect it currently shows, and only if that effect's
	/// icon was created here.
	/// </summary>
	public void HideEffectIcon (int id)
	{
		if (dictEffectIcons.ContainsKey (id))
		{
			dictEffectIcons [id].SetActive (false);
		}
		if (dictEffectIcons.ContainsKey (id) && id == currentStatusEffectId && StatusEffectObj != null) {
			StatusEffectObj.SetActive(false);
		}
	}
	
	/// <summary>
	/// The null checks do not cover the index, so it must be within listDescriptionObj.
	/// </summary>
	public void ShowDescriptionObj (int index)
	{
		if (listDescriptionObj != null && listDescriptionObj [index] != null)
			listDescriptionObj [index].SetActive (true);
	}
	
	public void HideDescriptionObj (int index)
	{
		if (listDescriptionObj != null && listDescriptionObj [index] != null)
			listDescriptionObj [index].SetActive (false);

	}
	
	/// <summary>
	/// Pairs listSkillUI[i] with Objs_Skills[i], so Objs_Skills needs at least as many entries as
	/// listSkillUI.
	/// </summary>
	private void SetupSkillSlotAnim()
	{
		if (SkillCooldownManager.Instance.UseDefaultBehavior)
			return;
		
		slotsAnim.Clear();
		
		numberOfEquippedSlots = slotsAnim.Where(x => x.SkillId > 0).Count();
		
		if (Objs_Skills.Count > 0)
		{
			anchorSlotLast = Objs_Skills [Objs_Skills.Count - 1].transform.AsRectTransform ().anchoredPosition;
			anchorSlotFirst = Objs_Skills [0].transform.AsRectTransform ().anchoredPosition;
			// With the first anchor at (0,0), the last at (300,0) and 4 slots, the step is
			// (100,0).
			anchorSlotStep = (anchorSlotLast - anchorSlotFirst) / (Objs_Skills.Count - 1);
			for (int i = 0; i < listSkillUI.Count; i++)
			{
				listSkillUI[i].OnSkillStartCooldownComp += OnSkillStartCooldown;
				slotsAnim.Enqueue(new SlotClient(listSkillUI[i].id, Objs_Skills[i], listSkillUI[i].targetType));
			}
			
			// dequeue neu khong co skill nao trong ability hoac skill do unui
			
			for (var i = 0; i < listSkillUI.Count; i++)
			{
				// Rotates empty or innate slots to the back until a real skill is at the front,
				// with at most one pass over the slots.
				var item = slotsAnim.Peek();
				if (item.SkillId <= 0 || item.targetType == AbilityTargetType.Innate)
				{
					LoopAnimSkillQueue();
				}
				else
				{
					break;
				}
			}
			
			for (var i = 0; i < slotsAnim.Count; ++i)
			{
				var rtSlot = slotsAnim.ElementAt(i).Obj_Slot.AsRectTransform();
				rtSlot.anchoredPosition = anchorSlotFirst + anchorSlotStep * i;
			}

			var peek = slotsAnim.Peek ();
			if (peek.SkillId > 0 && peek.targetType != AbilityTargetType.Innate)
			{
				// The front slot is pushed 50 units out from the first anchor: right for the
				// player, left for the opponent.
				peek.Obj_Slot.AsRectTransform ().anchoredPosition = anchorSlotFirst + (ownerIsPlayer ? Vector2.right : Vector2.left) * 50.0f;
			}
		}
	}
	
	/// <summary>
	/// Rotates until the slot whose skill was just used is at the front, then once more to send it
	/// to the back. For example, [A,B,C] with B used becomes [B,C,A], then [C,A,B].
	/// </summary>
	void OnSkillStartCooldown(BaseSkill skill)
	{
		if (SkillCooldownManager.Instance.UseDefaultBehavior || skill.targetType == AbilityTargetType.Innate)
			return;

		SlotClient slotUseSkill = slotsAnim.FirstOrDefault(x => x.SkillId == skill.id);
		if (slotUseSkill == null){
            return;
        }
		for (int i = 0; i < slotsAnim.Count; ++i)
		{
			var item = slotsAnim.Peek();
			if (item == slotUseSkill)
				break;
			
			LoopAnimSkillQueue();
		}
		
		// slot duoc chon
		LoopAnimSkillQueue();
		
		RepositionSkillSlotUI();
	}
	
	/// <summary>
	/// Moves the front item to the back. Queue.Peek throws on an empty queue, so callers need at
	/// least one slot.
	/// </summary>
	private void LoopAnimSkillQueue()
	{
		var item = slotsAnim.Peek();
		slotsAnim.Dequeue();
		slotsAnim.Enqueue(item);
	}
	
	private void RepositionSkillSlotUI()
	{
		for (int i = 0; i < slotsAnim.Count; ++i)
		{
			var rtSlot = slotsAnim.ElementAt(i).Obj_Slot.AsRectTransform();
			rtSlot.anchoredPosition = anchorSlotFirst + anchorSlotStep * i;
		}
		var peek = slotsAnim.Peek ();
		if (peek.SkillId > 0 && peek.targetType != AbilityTargetType.Innate)
		{
			peek.Obj_Slot.AsRectTransform ().anchoredPosition = anchorSlotFirst + (ownerIsPlayer ? Vector2.right : Vector2.left) * 50.0f;
		}

		// When an empty or innate slot reaches the front, it is rotated away after the configured
		// cooldown delay. This repeats through WaitAndDequeue until a real skill is at the front.
		if (peek.SkillId <= 0 || peek.targetType == AbilityTargetType.Innate)
		{
			StartCoroutine (WaitAndDequeue (AbilitySetting.GetCurrentSetting ().DelayCooldown));
		}
	}
	
	IEnumerator WaitAndDequeue(float delay)
	{
		yield return new WaitForSeconds(delay);
		LoopAnimSkillQueue();
		RepositionSkillSlotUI();
	}
	
	public void UpdateCooldownPoint ()
	{
		if (ownerCharacter == null)
			return;
		if (img_cooldownPoint)
		{
			// Shows current points as a fraction of the maximum on the radial or bar fill.
			img_cooldownPoint.fillAmount = ownerCharacter.Controller.CooldownPointCurrent / ownerCharacter.Controller.CooldownPointMax;
		}
		if (txt_cooldownPoint)
		{
			// Prints one decimal place, so 2.5 shows as "2.5" and 3 shows as "3.0".
			txt_cooldownPoint.text = ownerCharacter.Controller.CooldownPointCurrent.ToString("0.0");
		}
	}
	
	
	/// <summary>
	/// One entry in the slot animation queue. A SkillId of 0 or less marks a slot with no skill,
	/// and the innate target type marks a slot that is skipped in rotation.
	/// </summary>
	class SlotClient
	{
		public int SkillId;
		public GameObject Obj_Slot;
		public AbilityTargetType targetType;
		public SlotClient(int skillId, GameObject obj_Slot, AbilityTargetType targetType)
		{
			SkillId = skillId;
			Obj_Slot = obj_Slot;
			this.targetType = targetType;
		}
	}
}
