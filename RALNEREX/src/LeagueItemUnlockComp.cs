/*
 * Builds one league card: the rank name, point range and icon, a row of ability icons unlocked at
 * that league and, for some ranks, the equipment and weapons of one tier. The hidden templates
 * equipmentComp and ability are cloned into contentItem and contentAbility only when existing
 * children run out, so cells are reused across calls and surplus ones are hidden. Equipment and
 * weapons share one idx counter, so weapons fill the cells after the equipment. OnClickedInfo
 * opens the reward popup for the rank stored by LoadUIComp.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueItemUnlockComp : MonoBehaviour
{
    public GameObject panelItemUnlock;
    public GameObject panelAbilityUnlock;
    public GameObject contentItem;
    public GameObject contentAbility;
    public EquipmentComp equipmentComp;
    public Image ability;
    public Image iconRank;
    public Text lbRankName;
    public Text lbRangeRankPoint;

    private int rank;

    /// <summary>
    /// Hides the templates and every existing child before any load, so only cells that a later
    /// load turns on are visible.
    /// </summary>
    private void Awake()
    {
        equipmentComp.gameObject.SetActive(false);
        ability.gameObject.SetActive(false);
        SGGameObjectUtils.SetActiveAllChild(contentItem, false);
        SGGameObjectUtils.SetActiveAllChild(contentAbility, false);
    }

    public void LoadUIComp(LeagueArenaInfo leagueInfo) {
        rank = leagueInfo.rank;
        lbRankName.text = leagueInfo.rankName;
        lbRangeRankPoint.text = leagueInfo.rangeRankPoint;
        iconRank.sprite = SGResourceManager.LoadIconRank(rank);

        if(leagueInfo.listAbilityUnlock != null && leagueInfo.listAbilityUnlock.Count > 0) {
            LoadAbilityUnlock(leagueInfo.listAbilityUnlock);
        }
        // The ability panel is shown only for a non-null, non-empty list. With an empty list the
        // old ability cells are left untouched, but the whole panel is hidden.
        panelAbilityUnlock.SetActive(leagueInfo.listAbilityUnlock != null && leagueInfo.listAbilityUnlock.Count > 0);

        bool hasEquipmentUnlock = false;
        // Only ranks 0, 1, 4, 7, 10 and 13 show item unlocks. Any other rank hides the item panel
        // and returns.
        if(rank == 0 || rank == 1 || rank == 4 || rank == 7 || rank == 10 || rank == 13)
        {
            int idx = 0;
            // With exactly two ';' parts the second is the tier (for example, "2;3" gives 3);
            // otherwise the first part is parsed. int.Parse throws on non-numeric text.
            string[] equipmentTier = leagueInfo.equipmentTierUnlock.Split(';');
            var tier = equipmentTier.Length == 2 ? int.Parse(equipmentTier[1]) : int.Parse(equipmentTier[0]);

            var listEquip = SGConfigManager.configEquipment.GetListEquipmentByTier(tier);
            if(listEquip != null && listEquip.Count > 0) {
                hasEquipmentUnlock = true;
                LoadEquipmentUnlock(listEquip, ref idx);
            }
            
            var listWeapon = SGConfigManager.configWeapon.GetListWeaponByTier(tier);
            if(listWeapon != null && listWeapon.Count > 0) {
                hasEquipmentUnlock = true;
                LoadWeaponUnlock(listWeapon, ref idx);
            }

            // Cells past the last filled index are hidden, so a shorter list after a longer one
            // leaves no stale icons. With no equipment and no weapons, every cell is hidden.
            for(int i = idx; i < contentItem.transform.childCount; i ++) {
                contentItem.transform.GetChild(i).gameObject.SetActive(false);
            }
            panelItemUnlock.SetActive(hasEquipmentUnlock);
        } else {
            panelItemUnlock.SetActive(false);
            return;
        }
    }

    private void LoadAbilityUnlock(List<int> listAbilityId) {
        int idx = 0;
        for(int i = 0; i < listAbilityId.Count; i ++) {
            Image abilityComp = null;
            // Reuses child i, or clones the ability template when there are fewer children than
            // ids.
            if(i < contentAbility.transform.childCount) {
                abilityComp = contentAbility.transform.GetChild(i).GetComponent<Image>();
            } else {
                var go = SGGameObjectUtils.LoadGameObject(contentAbility.transform, ability.gameObject, isDisable: true);
                abilityComp = go.GetComponent<Image>();
            }
            // Ids are cast to SkillDef to find the skill. If none is found, the cell keeps its
            // previous sprite but is still shown.
            var skillDef = SGResourceManager.GetSkillByDef((SkillDef)listAbilityId[i]);
            if(skillDef != null) {
                abilityComp.sprite = skillDef.GetSpriteIcon;
            }
            abilityComp.gameObject.SetActive(true);
            idx++;
        }

        for(int i = idx; i < contentAbility.transform.childCount; i ++) {
            contentAbility.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void LoadEquipmentUnlock(List<ConfigEquipmentRecord> listEquipments, ref int idx) {
        for(int i = 0; i < listEquipments.Count; i ++) {
            EquipmentComp equipComp = null;
            // Indexes cells by the shared idx, not i. For example, 3 equipment items fill cells 0
            // to 2 and the weapon pass then starts at cell 3.
            if(idx < contentItem.transform.childCount) {
                equipComp = contentItem.transform.GetChild(idx).GetComponent<EquipmentComp>();
            } else {
                var go = SGGameObjectUtils.LoadGameObject(contentItem.transform, equipmentComp.gameObject, isDisable: true);
                equipComp = go.GetComponent<EquipmentComp>();
            }
            equipComp.icon.sprite = SGResourceManager.GetEquipmentIcon(listEquipments[i].icon);
            // Frame rarity comes from tier minus one; for example, tier 1 maps to rarity index 0.
            equipComp.frame.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(listEquipments[i].tier - 1));
            equipComp.gameObject.SetActive(true);
            idx++;
        }
    }

    private void LoadWeaponUnlock(List<ConfigWeaponRecord> listWeapons, ref int idx) {
        for(int i = 0; i < listWeapons.Count; i ++) {
            EquipmentComp equipComp = null;
            if(idx < contentItem.transform.childCount) {
                equipComp = contentItem.transform.GetChild(idx).GetComponent<EquipmentComp>();
            } else {
                var go = SGGameObjectUtils.LoadGameObject(contentItem.transform, equipmentComp.gameObject, isDisable: true);
                equipComp = go.GetComponent<EquipmentComp>();
            }
            equipComp.icon.sprite = SGResourceManager.GetWeaponIcon(listWeapons[i].icon);
            // Uses the same tier-minus-one rarity mapping as the equipment pass.
            equipComp.frame.sprite = SGResourceManager.GetFramesItemByRarity(ADSharedUtils.GetRarityName(listWeapons[i].tier - 1));
            equipComp.gameObject.SetActive(true);
            idx++;
        }
    }
    
    /// <summary>
    /// Opens PopupLeagueReward for the last loaded rank, which is 0 before any LoadUIComp call.
    /// </summary>
    public void OnClickedInfo() {
        SfxController.Sound.MenuBtnTap();
        UIManager.ShowDialog(UIDialogName.PopupLeagueReward, rank);
    }
}
