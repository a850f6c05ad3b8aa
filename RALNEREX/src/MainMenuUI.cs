using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu: switches its screens, fills the chest bar, shows the rank points and ticks the
/// tower key recharge time. The last instance to run Awake becomes MainMenuUI.instance.
/// </summary>
public class MainMenuUI : MonoBehaviour
{
    public static MainMenuUI instance;

    /// <summary>
    /// Seconds until the next tower key, every second.
    /// </summary>
    public static event Action<int> OnChangeTimeRechargeTK;

    public event Action OnInitRankPointComplete;

    public static class DefinationUI
    {
        public const int TopUI = (int)MenuUI.Home;
    }

    [Header("Screens, indexed by MenuUI")]
    public GameObject[] ListUI;
    public Button btnChat;

    [Header("Chest bar")]
    public List<ChestUI> chestSlots;

    [Header("Rank")]
    public Text txtRankPoint;
    public Image iconRank;

    [Header("Abilities")]
    public BaseSkill[] ListskillBase;
    public BaseSkill[] ListInnateskillBase;

    /// <summary>
    /// Seconds ChangeUI waits before switching; ControllCharacterMenu sets it while the fighters
    /// still rotate.
    /// </summary>
    [HideInInspector]
    public float TimeDelayChangeUI;

    void Awake()
    {
        instance = this;
        // Without prefabs set on the object, the ability lists come from the loaded resources.
        if (ListskillBase == null || ListskillBase.Length == 0)
        {
            ListskillBase = SGResourceManager.GetAllSkillsPrefab();
        }
        if (ListInnateskillBase == null || ListInnateskillBase.Length == 0)
        {
            ListInnateskillBase = SGResourceManager.GetAllInnateSkillsPrefab();
        }
    }

    void Start()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;

        LoadChestSlots();
        OnChangedRankPoint(SGPlayersManager.PlayerMe.RankPoint);
        if (OnInitRankPointComplete != null)
            OnInitRankPointComplete();

        // Back from a battle, the menu opens the screen the battle was started from.
        int startUI = (int)CustomMainMenuUI.lastestMainMenuUI;
        CustomMainMenuUI.lastestMainMenuUI = LastestMainMenuUI.NONE;
        ChangeUINow(startUI);

        // Back from a battle that changed the account level or the league (MS_UpdateUserData), the menu shows it;
        // the level-up dialog's OK goes on to the league change.
        if (PopupAccountLevelUp.levelUpContent != null)
            UIManager.ShowDialog(UIDialogName.PopupAccountLevelUp);
        else if (PopupRankUpDown.rankChangedInfo != null)
            UIManager.ShowDialog(UIDialogName.PopupRankUpDown);

        InvokeRepeating("UpdateTimeRechargeTK", 0f, 1f);
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ChangeUI(MenuUI menu)
    {
        ChangeUI((int)menu);
    }

    public void ChangeUI(int index)
    {
        if (TimeDelayChangeUI > 0)
        {
            StartCoroutine(ChangeUIDelay(index, TimeDelayChangeUI));
        }
        else
        {
            ChangeUINow(index);
        }
    }

    IEnumerator ChangeUIDelay(int index, float delay)
    {
        yield return new WaitForSeconds(delay);
        ChangeUINow(index);
    }

    void ChangeUINow(int index)
    {
        if (ListUI == null || index < 0 || index >= ListUI.Length || ListUI[index] == null)
            index = (int)MenuUI.Home;

        // The renders come back first; a screen that hides them does so in its OnEnable.
        ActiveTopRenders(true);
        if (ListUI == null)
            return;
        for (int i = 0; i < ListUI.Length; i++)
        {
            if (ListUI[i] != null && i != index)
                ListUI[i].SetActive(false);
        }
        if (index < ListUI.Length && ListUI[index] != null)
            ListUI[index].SetActive(true);
    }

    /// <summary>
    /// Shows or hides what renders over the menu: the fighters, and with withCamera the top UI
    /// camera too (the chest popups keep the camera for their own 3D chest).
    /// </summary>
    public void ActiveTopRenders(bool isActive, bool withCamera = true)
    {
        if (ManualSingletonMono<ControllCharacterMenu>.IsInstanceValid())
        {
            ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveAllCharacters(isActive);
        }
        if (withCamera && MenuGroupCamera.instance != null && MenuGroupCamera.instance.CameraTOPUI != null)
        {
            MenuGroupCamera.instance.CameraTOPUI.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Fills each chest slot from the player's chest slots: empty, locked, or counting down
    /// (c == 1) to the time it opens.
    /// </summary>
    public void LoadChestSlots()
    {
        if (chestSlots == null)
            return;
        List<PFChestInfo> slots = SGPlayersManager.PlayerMe.listChestSlots;
        for (int i = 0; i < chestSlots.Count; i++)
        {
            ChestUI slot = chestSlots[i];
            if (slot == null)
                continue;
            slot.chestKey = i;
            PFChestInfo info = slots != null && i < slots.Count ? slots[i] : null;
            if (info == null || string.IsNullOrEmpty(info.id))
            {
                slot.SetEmptySlot();
                continue;
            }

            slot.chestId = info.id;
            slot.chestType = (ChestType)ADSharedUtils.GetChestTypeById(info.id);
            slot.chestRank = info.r;
            slot.icon.sprite = SGResourceManager.GetIconChestById(info.id);
            slot.IsOpen = info.c == 1;
            if (slot.IsOpen)
            {
                slot.SetTimeOpenRemaining(info.t);
            }
            else
            {
                slot.lbTimeOpenRemaining.text = string.Empty;
                slot.countdownObject.SetActive(false);
                slot.openGameObject.SetActive(false);
            }
            slot.IsEmpty = false;
        }
    }

    public void OnChangedRankPoint(int rankPoint)
    {
        if (txtRankPoint != null)
            txtRankPoint.text = rankPoint.ToString();
        if (iconRank != null)
            iconRank.sprite = SGResourceManager.LoadIconRankMini(SGPlayersManager.PlayerMe.Rank);
    }

    void UpdateTimeRechargeTK()
    {
        if (OnChangeTimeRechargeTK == null || SGPlayersManager.PlayerMe == null)
            return;
        double seconds = (SGPlayersManager.PlayerMe.pveInfo.timeRechargeTK - GlobalTimer.timeServer).TotalSeconds;
        OnChangeTimeRechargeTK(seconds > 0 ? (int)seconds : 0);
    }
}
