/*
 * Fills one opponent card from an OpponentDataDetail and lets the player ask for a rematch against
 * that opponent. LoadUI finds how many matches have been played in the current mode's opponent
 * list. Opponents at a position below that count show their abilities, items and result; the
 * others show hidden placeholders. OnClickedRevenge sends the index stored by LoadUI, so LoadUI
 * must run first. A successful response replaces the global challenger and loads a battle scene
 * chosen by map id.
 */
using RALNEREX.UnityNetwork;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpponentComp : MonoBehaviour
{
    public Text lbNickname;
    public Text lbClanName;
    public Text lbCharName;
    public Text lbLevel;
    public Text lbCharLevel;
    public Text lbRankPoint;
    public Text lbPriceRevenge;
    public Image iconChar;
    public GameObject hiddenAbilityContent;
    public GameObject abilityContent;
    /// <summary>
    /// Slots are filled by position in the ability string; entries past the list's Count are
    /// ignored.
    /// </summary>
    public List<AbilityBattleLogComp> abilityComp;
    public GameObject hiddenEquipmentContent;
    public GameObject equipmentContent;
    /// <summary>
    /// Filled by position in the item string; entries past the list's Count are ignored.
    /// </summary>
    public List<EquipmentComp> equipmentComp;
    public GameObject resultPanel;
    public GameObject iconWin;
    public GameObject iconDefeat;
    public GameObject iconDraw;
    public GameObject btnRevenge;

    [HideInInspector] public string playFabId;
    /// <summary>
    /// Stays 0 until LoadUI runs, so a rematch sent before then targets index 0.
    /// </summary>
    [HideInInspector] public int idx;

    /// <summary>
    /// index is this opponent's position in the current mode's opponent list; idx is kept for the
    /// rematch request.
    /// </summary>
    public void LoadUI(OpponentDataDetail data, int index)
    {
        idx         = index;
        lbNickname.text = data.nickname;
        lbClanName.text = data.clanName;
        lbLevel.text    = data.level.ToString();
        lbRankPoint.text = data.rankPoint.ToString();

        // When no config matches, the name and icon keep whatever an earlier load set.
        ConfigCharacterRecord config = SGConfigManager.configCharacter.GetCharacterByID(data.charId);
        if (config != null)
        {
            lbCharName.text = config.displayName;
            iconChar.sprite = SGResourceManager.GetCharacterIcon(config.avatar);
        }
        lbCharLevel.text = "Level " + data.charLevel.ToString();

        // -1 marks the case where neither supported mode matched, which stops the method below.
        int numMatchPlayed = -1;
        PFListOpponent pfList = null;
        if(Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO)
        {
            pfList = SGPlayersManager.PlayerMe.opponents;
        }
        else if(Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_MANUAL)
        {
            pfList = SGPlayersManager.PlayerMe.opponentsManual;
        }
        if(pfList != null)
        {
            // pfList.idx counts the matches already played, so opponents with index below it have
            // a result and their loadout is revealed.
            numMatchPlayed = pfList.idx;
        }
        // Modes other than PVA and VS_1_1_MANUAL stop here, leaving the loadout and result
        // sections unchanged from before.
        if(numMatchPlayed == -1)
        {
            Debug.LogError("Cannot find num match played in list opponents");
            return;
        }

        //--- Abilities ---//
        SGGameObjectUtils.SetActiveAllChild(abilityContent, false);
        // Placeholders stay visible until this opponent has been played: with 2 matches played,
        // index 2 shows placeholders and index 1 shows its loadout.
        hiddenAbilityContent.SetActive(numMatchPlayed <= index);

        if (!string.IsNullOrEmpty(data.abilities))
        {
            // "a;b;" splits into three entries, the last one empty, and that empty entry fails the
            // two-part check below.
            string[] abilities = data.abilities.Split(';');

            if (numMatchPlayed > index)
            {
                for (int j = 0; j < abilities.Length; j++)
                {
                    if (j >= abilityComp.Count)
                        break;
                    string curAbility = abilities[j];
                    // Abilities are formatted "defId-level" and separated by ';'; malformed
                    // entries are skipped but still use up their slot index.
                    string[] curAbilityInfo = curAbility.Split('-');
                    if (curAbilityInfo.Length != 2)
                    {
                        continue;
                    }
                    int defId = 0;
                    // int.TryParse writes 0 when it fails, so the starting values are overwritten
                    // and an unparsable level shows as "Lv 0".
                    int.TryParse(curAbilityInfo[0], out defId);
                    int level = 1;
                    int.TryParse(curAbilityInfo[1], out level);
                    // Only ids above 100000 are shown; a failed parse leaves 0 and the entry is
                    // hidden.
                    if (defId > 100000)
                    {
                        BaseSkill skill = SGResourceManager.GetSkillByDef((SkillDef)defId);
                        if (skill != null)
                        {
                            // A missing skill keeps the previous sprite, but the slot is still
                            // turned on with the new level.
                            abilityComp[j].image.sprite = skill.GetSpriteIcon;
                        }
                        abilityComp[j].level.text = "Lv " + level;
                        abilityComp[j].gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                // For unplayed opponents, hidden placeholders beyond the ability count are turned
                // off; children before abilities.Length - 1 keep whatever state they had.
                for (int j = abilities.Length - 1; j < hiddenAbilityContent.transform.childCount; j++)
                {
                    hiddenAbilityContent.transform.GetChild(j).gameObject.SetActive(false);
                }
            }
        }

        //--- Items ---//
        SGGameObjectUtils.SetActiveAllChild(equipmentContent, false);
        // Same rule as for abilities: placeholders show until this opponent's match has been
        // played.
        hiddenEquipmentContent.SetActive(numMatchPlayed <= index);

        if(!string.IsNullOrEmpty(data.items))
        {
            string[] items = data.items.Split(';');
            if(numMatchPlayed > index)
            {
                for (int j = 0; j < items.Length; j++)
                {
                    if (j >= equipmentComp.Count)
                        break;
                    string curEquipment = items[j];
                    // Items are formatted "defId-level-rarity".
                    string[] curEquipmentInfo = curEquipment.Split('-');
                    // An entry needs exactly three parts, for example "100234-5-2"; any other
                    // count is skipped.
                    if (curEquipmentInfo.Length != 3)
                    {
                        continue;
                    }
                    int defId = 0;
                    int.TryParse(curEquipmentInfo[0], out defId);
                    int level = 1;
                    int.TryParse(curEquipmentInfo[1], out level);
                    int rarity = 0;
                    int.TryParse(curEquipmentInfo[2], out rarity);
                    // Ids at or below 100000, including 0 from a failed parse, are not loaded into
                    // their slot.
                    if (defId > 100000)
                    {
                        equipmentComp[j].LoadUIByItemId(defId, level, rarity);
                    }
                }
            }
        }

        //--- Result ---//
        resultPanel.SetActive(numMatchPlayed > index);
        // Turned off first so that unplayed opponents and winning results never show the button.
        btnRevenge.SetActive(false);
        if (numMatchPlayed > index)
        {
            // Result code 0 shows win, 1 defeat and 2 draw; revenge is offered for codes 1 and 2.
            iconWin.SetActive(pfList.results[index] == 0);
            iconDefeat.SetActive(pfList.results[index] == 1);
            iconDraw.SetActive(pfList.results[index] == 2);
            btnRevenge.SetActive(pfList.results[index] == 1 || pfList.results[index] == 2);

            // Without revenge counts, the base price is shown as if no revenge had been used.
            if (pfList.countRevenges != null && pfList.countRevenges.Count > 0)
            {
                // The price grows linearly with revenges already used: a base of 10 gems with 2
                // prior revenges costs 30.
                lbPriceRevenge.text = (SGConfigManager.configMatchmake.record.gemRevenge * (pfList.countRevenges[index] + 1)) + "";
            }
            else
            {
                lbPriceRevenge.text = SGConfigManager.configMatchmake.record.gemRevenge + "";
            }
        }
    }

    public void OnClickedRevenge()
    {
        // The tap sound plays before the loading overlay appears and the request is sent.
        SfxController.Sound.MenuBtnTap();

        UIManager.ShowLoading();
        // The request carries the current game mode and the idx saved by LoadUI, so the server can
        // pick the same opponent.
        ManualSingletonMono<SGUNet>.Instance.Request(new RematchBattleRequest(Singleton<GameModeManager>.Instance.gameMode, idx), (RematchBattleResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
        {
            // Loading is hidden only for Completed and Timeout, so any other state leaves the
            // loading UI visible.
            if (state == SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == ErrorCode.Success)
                {
                    // A fresh PlayerModel replaces any earlier challenger, so no fields from a
                    // previous battle carry over.
                    SGPlayersManager.Challenger = new PlayerModel();
                    SGPlayersManager.Challenger.Nickname = res.displayName;
                    SGPlayersManager.Challenger.Level = res.level;
                    SGPlayersManager.Challenger.Rank = res.rank;
                    SGPlayersManager.Challenger.RankPoint = res.rankingPoint;
                    SGPlayersManager.Challenger.clanName = res.clanName;
                    SGPlayersManager.Challenger.iconClan = res.badgeId;
                    SGPlayersManager.Challenger.InnateAbility = res.listInnateAbility;

                    SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();
                    SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();

                    // Each item is routed by an exact, case-sensitive match on itemClass; any
                    // other class is dropped.
                    for (int i = 0; i < res.listItemIds.Count; i++)
                    {
                        GeneralItemEquipped itemEquipped = res.listItemIds[i];

                        if (itemEquipped.itemClass.Equals("Weapon")
                            || itemEquipped.itemClass.Equals("Equipment"))
                        {
                            SGPlayersManager.Challenger.ItemsEquipped.Add(itemEquipped);
                        }
                        else if (itemEquipped.itemClass.Equals("Ability"))
                        {
                            SGPlayersManager.Challenger.AbilityEquipped.Add(itemEquipped);
                        }
                        else if (itemEquipped.itemClass.Equals("Character"))
                        {
                            // CharacterEquipped is not re-created here, unlike the two lists
                            // above, so it must already exist on a new PlayerModel.
                            SGPlayersManager.Challenger.CharacterEquipped.Add(itemEquipped);
                        }
                    }

                    // The menu to return to and the match type are set before the scene loads, so
                    // the battle and the later return use them.
                    CustomMainMenuUI.lastestMainMenuUI = LastestMainMenuUI.GAME_MODE;
                    Singleton<MatchTypeManager>.Instance.matchType = MatchType.NormalMatch;
                    // Map ids other than these two load no scene after the challenger has been
                    // set.
                    switch (res.mapId)
                    {
                        case (int)Map.FloatingIsland:
                            Singleton<GameModeManager>.Instance.map = Map.FloatingIsland;
                            SGSceneManager.LoadLevel("scene_battle_floatingisland");
                            break;
                        case (int)Map.GroundOnFire:
                            Singleton<GameModeManager>.Instance.map = Map.GroundOnFire;
                            SGSceneManager.LoadLevel("scene_battle_groundonfire");
                            break;
                    }
                }
                else if(res.ErrorCode == RALNEREX.UnityNetwork.ErrorCode.AccountNotFound)
                {
                    // An AccountNotFound reply is shown as the localized blocked-opponent message
                    // instead of going through the generic error handler.
                    UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_OPPONENT_BLOCKED);
                }
                else 
                {
                    // Every other failure code goes to the shared server error handler.
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                UIManager.HideLoading();
                UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_ERROR_REQUEST_TIME_OUT);
            }
        });
    }
}
