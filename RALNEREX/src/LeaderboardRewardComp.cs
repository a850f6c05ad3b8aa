/*
 * Shows one league rank's localized name, rank point range, icon and weekly reward, and highlights
 * the row when it matches the local player's current rank.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardRewardComp : MonoBehaviour
{
    public Text lbTitle;
    public Text lbRangeRankPoint;
    public Text lbRewardValue;
    public Image iconRank;
    public Image iconReward;
    public GameObject highlightGO;

    public void LoadUIComp(int rank) {
        var record = SGConfigManager.configLeagueMatch.GetConfigByRank(rank);
        // When no config record exists for the rank, the labels and icons keep their previous
        // contents and only the highlight is updated.
        if (record != null) {
            lbTitle.text = ADUtils.GetRankNameLocalize(rank);
            lbRangeRankPoint.text = record.rankPointRange;
            iconRank.sprite = SGResourceManager.LoadIconRank(rank);

            // The checks run in the order gold, material, gem, and they share one label and one
            // icon, so the last positive value wins. For example, gold 500 and gem 20 show 20 with
            // the gem icon.
            if (record.weeklyRewardDataDeserialize.gold > 0) {
                lbRewardValue.text = record.weeklyRewardDataDeserialize.gold.ToString();
                iconReward.sprite = SGResourceManager.GetCommonIcon("sp_gold");
            }

            if (record.weeklyRewardDataDeserialize.material > 0) {
                lbRewardValue.text = record.weeklyRewardDataDeserialize.material.ToString();
                iconReward.sprite = SGResourceManager.GetCommonIcon("sp_material1");
            }

            if (record.weeklyRewardDataDeserialize.gem > 0) {
                lbRewardValue.text = record.weeklyRewardDataDeserialize.gem.ToString();
                iconReward.sprite = SGResourceManager.GetCommonIcon("sp_gem");
            }
        }

        highlightGO.SetActive(SGPlayersManager.PlayerMe.Rank == rank);
    }

    public void OnClickedComp()
    {
    }
}
