/*
 * Shows a badge with a count for one kind of pending action, chosen by TypeNoti. OnEnable runs the
 * matching check at once, then subscribes to static actions that other code can invoke to request
 * a refresh. Ability and fighter requests are debounced by 2 seconds through Invoke, while battle
 * log requests refresh immediately. Subscriptions are removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
public class UINotiEvent : MonoBehaviour
{
    /// <summary>
    /// These actions are static and shared by every badge. Invoking one reaches each enabled badge,
    /// and the delay handlers filter by TypeNoti.
    /// </summary>
    public static System.Action CheckuUpdateAbility = null;
    public static System.Action CheckuUpdateFighter = null;
    public static System.Action  CheckuUpdateBattleLog = null;
    public static System.Action CheckuUpdateMail = null;

    public GameObject Go_Noti;
    public Text Txt_Number;
    public NotiType TypeNoti;

    void OnEnable()
    {
        switch (TypeNoti)
        {
            case NotiType.Ability:
                CheckUpdateAbility();
                break;
            case NotiType.Fighter:
                CheckUpdateFighter();
                break;
            case NotiType.BattleLog:
                CheckUpdateBattleLog();
                break;
        }
        // Removing before adding keeps a single subscription per badge, even if OnEnable runs
        // again.
        CheckuUpdateAbility -= DelayTimeUpdateAbility;
        CheckuUpdateAbility += DelayTimeUpdateAbility;

        CheckuUpdateFighter -= DelayTimeUpdateFighter;
        CheckuUpdateFighter += DelayTimeUpdateFighter;

        CheckuUpdateBattleLog -= CheckUpdateBattleLog;
        // Only BattleLog badges subscribe here, because CheckUpdateBattleLog does not filter by
        // type.
        if (TypeNoti == NotiType.BattleLog)
            CheckuUpdateBattleLog += CheckUpdateBattleLog;
    }

    void OnDisable()
    {
        CheckuUpdateAbility -= DelayTimeUpdateAbility;
        CheckuUpdateFighter -= DelayTimeUpdateFighter;
        CheckuUpdateBattleLog -= CheckUpdateBattleLog;
    }

    void DelayTimeUpdateAbility()
    {
        if (TypeNoti == NotiType.Ability)
        {
            CancelInvoke("CheckUpdateAbility");
            // Each request restarts the 2 second timer. For example, three requests 0.5 seconds
            // apart lead to one check, 2 seconds after the last.
            Invoke("CheckUpdateAbility", 2f);
        }
    }

    void DelayTimeUpdateFighter()
    {
        if (TypeNoti == NotiType.Fighter)
        {
            CancelInvoke("CheckUpdateFighter");
            Invoke("CheckUpdateFighter", 2f);
        }
    }

    public void CheckUpdateFighter()
    {
        bool check = false;
        int Num = 0;
        foreach (var ch in SGPlayersManager.PlayerMe.Inventory.listCharacters)
        {
            int expRequire = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(ch.level);
            // Only a positive requirement counts, so a level whose requirement is 0 or less never
            // raises the badge.
            if (expRequire > 0 && ch.exp >= expRequire)
            {
                // Counting happens only when Go_Noti is set, so without it Num stays 0.
                if (Go_Noti != null)
                {
                    check = true;
                    Go_Noti.SetActive(true);
                    Num++;
                }
            }
        }

        if (Txt_Number != null)
            Txt_Number.text = Num < 99 ? Num.ToString() : "99+";

        // The badge is shown from inside the loop as soon as one entry qualifies; here it is
        // hidden when none did.
        if (!check)
        {
            Go_Noti.SetActive(false);
        }
    }

    public void CheckUpdateAbility()
    {
        bool check = false;
        int Num = 0;
        foreach (var ch in SGPlayersManager.PlayerMe.Inventory.listAbility)
        {
            ConfigUpgradeAbilityRecord configUA = SGConfigManager.configUpgradeAbility.GetConfigByLevel(ch.Value.Level);
            int numEXPRequired = configUA.GetAmount(ADSharedUtils.GetAbilityRateById(ch.Value.ID));
            int coinRequired = configUA.GetCoin(ADSharedUtils.GetAbilityRateById(ch.Value.ID));

            // An ability counts only if both its exp and the player's gold cover the cost for its
            // current level.
            if (ch.Value.Exp >= numEXPRequired && SGPlayersManager.PlayerMe.Property.Gold >= coinRequired)
            {
                if (Go_Noti != null)
                {
                    check = true;
                    Go_Noti.SetActive(true);
                    Num++;
                }
            }
        }

        if (Txt_Number != null)
            Txt_Number.text = Num < 99 ? Num.ToString() : "99+";

        if (!check)
        {
            Go_Noti.SetActive(false);
        }
    }

    public void CheckUpdateBattleLog()
    {
        if (SGPlayersManager.PlayerMe.IsShowBattleLogNoti)
        {
            Go_Noti.SetActive(true);
        }
        else
        {
            Go_Noti.SetActive(false);
        }
    }

    public void CheckUpdateMail()
    {
        bool check = false;
        int Num = 0;
        foreach (var ch in SGPlayersManager.PlayerMe.Inventory.listAbility)
        {
            ConfigUpgradeAbilityRecord configUA = SGConfigManager.configUpgradeAbility.GetConfigByLevel(ch.Value.Level);
            int numEXPRequired = configUA.GetAmount(ADSharedUtils.GetAbilityRateById(ch.Value.ID));

            // Counts abilities whose exp is strictly above the requirement, without a gold check.
            if (ch.Value.Exp > numEXPRequired)
            {
                if (Go_Noti != null)
                {
                    check = true;
                    Go_Noti.SetActive(true);
                    Num++;
                }
            }
        }

        if (Txt_Number != null)
            Txt_Number.text = Num < 99 ? Num.ToString() : "99+";

        if (!check)
        {
            Go_Noti.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the badge but keeps the subscriptions, so a later refresh can show it again.
    /// </summary>
    public void TurnOffNoti()
    {
        if (Go_Noti != null)
        {
            Go_Noti.SetActive(false);
        }
    }
}
