/*
 * Runs a scripted, step-by-step tutorial from a single controller that survives scene loads.
 * ShowNextTutorialIndex reads the current step from tutorialStepManager and, depending on its
 * type, shows an NPC chat box, highlights one or several UI objects by cloning them into
 * buttonContainer, or waits and moves on. Completion comes back through the chat box's
 * CompleteStep event, the clone's click or toggle listener, or NoneStep, and always enters
 * OnCompletedStep, which advances StepTutorialIndex and usually shows the next step. The player's
 * real equipment, nickname and profile numbers are snapshotted before tutorial data replaces them,
 * and EndTutorial or StopTutorial writes them back. Main-step progress is saved to PlayFab user
 * data.
 */
using LiteNetLib.Utils;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.PFLog;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Set by MakeInstance to the first controller that runs Start; any later controller destroys
    /// itself. The field is null until that first Start.
    /// </summary>
    public static TutorialController instance;
    public NPCChatBoxController NpcChatBox;
    /// <summary>
    /// Position of the current fine-grained step in the step config. OnCompletedStep increments it,
    /// and ContinueTutorialOnStep resets it to a main step's stepTutorialIndex.
    /// </summary>
    public int StepTutorialIndex;
    /// <summary>
    /// Id of the current main step. It is used to look up analytics names, incremented by
    /// SaveTutorialStep before saving, and forced to 9 by EndTutorial. SkipTutorial treats values
    /// below 9 as not yet the last main step.
    /// </summary>
    int MainStepTutorialCurrent;

    public StepTutorial StartingTutorialOnStep;
    public Transform buttonContainer;
    public GameObject arrowObj;
    /// <summary>
    /// Border clones made for multi-button steps. SetActiveObj creates the list lazily, and
    /// HideAllUI only deactivates its entries.
    /// </summary>
    public List<GameObject> ListMutiBtnBorderObj;
    public Animator arrowAnim;
    public GameObject buttonBorderObj;
    /// <summary>
    /// Clones made by SetActiveObj. HideAllUI deactivates them and detaches the step-ending
    /// listeners.
    /// </summary>
    public List<GameObject> buttonItems;
    /// <summary>
    /// Maps a CustomTutorialIndex.UI_Index to the scene object that carries it. CollectTutorialObj
    /// rebuilds it, and the coroutine form of SetActiveObj polls it.
    /// </summary>
    public Dictionary<int, GameObject> TutorialUIList;
    public GameObject raycastBlocker;
    /// <summary>
    /// Fade backgrounds. ActiveBGFaded leaves at most one of them active, chosen by array index.
    /// </summary>
    public GameObject[] BGFaded;

    public TutorialStepManager tutorialStepManager;

    public GameObject PanelLoadingObj;
    /// <summary>
    /// When true, which is the default, Start never attaches the step, connection and popup
    /// listeners, and it clears isTutorial. With those listeners missing, a server connection does
    /// not resume the tutorial.
    /// </summary>
    public bool isSkipTutorial = true;
    [HideInInspector]
    public bool isSkipCoolDownAbility = true;

    [SerializeField]
    float timeSkipTutorial = 3;

    /// <summary>
    /// The snapshot holds the list references, not copies. It stays intact because the shown code
    /// replaces PlayerMe's lists with new ones instead of clearing them.
    /// </summary>
    List<GeneralItemEquipped> listAbilityEquippedOrigin = new List<GeneralItemEquipped>();
    List<GeneralItemEquipped> listItemEquippedOrigin = new List<GeneralItemEquipped>();

    public Canvas tutorialCanvas;
    /// <summary>
    /// True while a tutorial run is active. It gates the show-time step effects, the canvas-order
    /// changes, and the hiding of message boxes and the loading overlay.
    /// </summary>
    public bool isTutorial;
    public bool isTutoriaPick;
    [HideInInspector]
    public bool isStartTutorial;
    [HideInInspector]
    public bool isLoadPlayerMeDataReal;
    [HideInInspector]
    public bool isSaveItemEquipped;
    /// <summary>
    /// Restored into PlayerMe by RevertAllItemEquipped. If no snapshot was taken, the default
    /// tutorial name is written back.
    /// </summary>
    private string userNameOrigin = TutorialConstant.TUT_DEFAULT_NAME;
    private int goldOrigin, gemOrigin, levelOrigin, expOrigin, rankPointOrigin;
    /// <summary>
    /// Until SaveUserProfileDataOrigin sets this flag, RevertUserProfileDataOrigin returns early.
    /// This keeps the zero defaults of the fields above from overwriting the player's numbers.
    /// </summary>
    private bool isSaveUserDataOrigin;

    private void Start()
    {

        MakeInstance();
        // When the tutorial is disabled, isTutorial is cleared so every isTutorial check in this
        // class reads false.
        if (!isSkipTutorial)
        {
            AddListener();
        }
        else
        {
            isTutorial = false;
        }
        // First-interaction analytics are attached regardless of isSkipTutorial and detached in
        // OnDisable.
        UIManager.OnFirstObjectInteract += OnFirstObjectInteract;
    }

    void UIManager_OnFirstObjectInteract(GameObject obj)
    {
    }

    private void OnDisable()
    {
        // Uses the same condition as Start, so detaching matches what was attached, as long as
        // isSkipTutorial has not changed in between.
        if (!isSkipTutorial)
        {
            RemoveListener();
            buttonContainer.gameObject.SetActive(false);
        }

        UIManager.OnFirstObjectInteract -= OnFirstObjectInteract;
    }



    #region "LOAD ALL CONTENT TUTORIAL"

    /// <summary>
    /// DontDestroyOnLoad keeps this controller and its step state alive while steps load other
    /// scenes, such as the battle scene or scene_ui.
    /// </summary>
    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
            Destroy(gameObject);
    }

    /// <summary>
    /// Waits for the step's delay, applies its fade, then starts the chat box. The chat box's
    /// CompleteStep event, attached in AddListener, later calls OnCompletedStep.
    /// </summary>
    IEnumerator ActiveNPCChatBoxStep(int indexKeyStringID, int lengthKeyStringID, string npcIcon, NPCAnim npcAnim, float timeDelay, bool isActiveFaded, int tutorialBGFadedIndex)
    {
        yield return new WaitForSeconds(timeDelay);
        ActiveBGFaded(isActiveFaded, tutorialBGFadedIndex);
        NpcChatBox.gameObject.SetActive(true);
        NpcChatBox.StartNPCStep(indexKeyStringID, lengthKeyStringID, npcIcon, npcAnim);
    }

    /// <summary>
    /// The int is cast to TutorialObject and later looked up as a UI_Index, so a step's
    /// customTutorialIndex must match a CustomTutorialIndex in the scene.
    /// </summary>
    IEnumerator ActiveButtonSelectStep(int customTutorialIndex, bool isRemoveListener, float timeDelay, bool isActiveFaded, int tutorialBGFadedIndex)
    {
        yield return new WaitForSeconds(timeDelay);
        ActiveBGFaded(isActiveFaded, tutorialBGFadedIndex);
        buttonContainer.gameObject.SetActive(true);
        StartCoroutine(SetActiveObj((TutorialObject)customTutorialIndex, isRemoveListener));
    }

    IEnumerator ActiveMutiButtonSelectStep(string customTutorialIndex, bool isRemoveListener, float timeDelay, bool isActiveFaded, int tutorialBGFadedIndex)
    {
        yield return new WaitForSeconds(timeDelay);
        ActiveBGFaded(isActiveFaded, tutorialBGFadedIndex);
        buttonContainer.gameObject.SetActive(true);
        // The index string is comma-separated integers. For example "3,7" starts two SetActiveObj
        // coroutines with hidePreviousUI false, so both clones stay visible. An empty or
        // non-numeric entry, such as the one a trailing comma makes, makes int.Parse throw.
        string[] listIndex = customTutorialIndex.Split(','); 
        for (int i = 0; i < listIndex.Length; i++)
        {
            int _index = int.Parse(listIndex[i]);
            StartCoroutine(SetActiveObj((TutorialObject)_index, isRemoveListener, false));
        }
    }

    /// <summary>
    /// Used for steps with no UI. It advances on its own after the step's delay.
    /// </summary>
    IEnumerator NoneStep( float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        OnCompletedStep();
    }

    /// <summary>
    /// Presents the current step. It sends analytics, runs the show-time effects during a tutorial,
    /// optionally rebuilds the UI lookup, then dispatches on typeStep. OnCompletedStep calls it,
    /// and because it is public it can also be called after a scene change or battle end.
    /// </summary>
    public void ShowNextTutorialIndex()
    {

       
        var tutorialStep = tutorialStepManager.tutorialStepDataCurrent;


        if (tutorialStep.typeStep == TypeStep.None)
            tutorialStepManager.LoadConfigTutorialStepData(StepTutorialIndex);

        // A stepIndex_Analytics of 1 marks the first fine step of a main step, so a tutorial-start
        // event is sent there.
        if (tutorialStep.stepIndex_Analytics == 1)
        {
            ADAnalytic.TutorialStart(tutorialStep.tutorialId_Analytics);
            RALNEREX.PFLog.LogEvent.TutorialStart(tutorialStep.tutorialId_Analytics);
        }

        //handling analytic
        ConfigTutorialMainStepRecord mainStepRecord = SGConfigManager.configTutorialMainStep.GetConfigById(MainStepTutorialCurrent);

        // The main-step record is looked up by MainStepTutorialCurrent, not by the step itself. If
        // no record has that id, the step analytics are skipped.
        if (mainStepRecord != null)
        {
            ADAnalytic.TutorialStep(mainStepRecord.tutorialMainStepName, tutorialStep.stepIndex_Analytics);
            RALNEREX.PFLog.LogEvent.TutorialStep(tutorialStep.tutorialStepName, mainStepRecord.tutorialMainStepName);

            
        }


        if (isTutorial)
        {
            OnShowStepExtension();
        }


        // CollectTutorialObj runs alongside the step coroutine started below. It clears
        // TutorialUIList first, and the SetActiveObj coroutine keeps polling until the target
        // reappears there.
        if (tutorialStep.isCollectTutorialObj)
        {
            StartCoroutine(CollectTutorialObj(tutorialStep.customTutorialIndex));
        }

        raycastBlocker.gameObject.SetActive(tutorialStep.isActiveRaycastBlocker);
        // A step with a delay above 0.25 s, or one that changes scene, first clears all fades so
        // the previous highlight does not stay up during the wait. The step's own fade is applied
        // after the delay.
        if (tutorialStep.timeDelay > 0.25f || tutorialStep.isChangeScene)
            ActiveBGFaded(false);


        if (tutorialStep.typeStep == TypeStep.NPCChatBox)
        {
            StartCoroutine(ActiveNPCChatBoxStep(tutorialStep.indexKeyStringID, tutorialStep.lengthKeyStringID, tutorialStep.npcIcon, tutorialStep.npcAnim, tutorialStep.timeDelay, tutorialStep.isActiveBGFaded, tutorialStep.tutorialBGFadedIndex));
        }
        else if (tutorialStep.typeStep == TypeStep.ButtonSelect)
        {
            StartCoroutine(ActiveButtonSelectStep(tutorialStep.customTutorialIndex, tutorialStep.isRemoveButtonListener, tutorialStep.timeDelay, tutorialStep.isActiveBGFaded, tutorialStep.tutorialBGFadedIndex));
        }
        else if (tutorialStep.typeStep == TypeStep.MutiButtonSelect)
        {
            StartCoroutine(ActiveMutiButtonSelectStep(tutorialStep.mutiCustomTutorialIndex, tutorialStep.isRemoveButtonListener, tutorialStep.timeDelay, tutorialStep.isActiveBGFaded, tutorialStep.tutorialBGFadedIndex));
        }
        else if (tutorialStep.typeStep == TypeStep.None) //EndTutorial
        {
         
            // A None step ends the tutorial once StepTutorialIndex reaches the last record. For
            // example, with 40 records index 39 ends it, while index 38 waits timeDelay and
            // advances. If the step config is null, the step always advances.
            ActiveBGFaded(false);
            
            if ((SGConfigManager.configTutorialStepData) != null && (StepTutorialIndex >= SGConfigManager.configTutorialStepData.Records.Count - 1))
            {
                EndTutorial();
                return;
            }
            
            StartCoroutine(NoneStep(tutorialStep.timeDelay));
        }

    }

    /// <summary>
    /// Every completion path arrives here: the chat box event, a clone's click or toggle through
    /// EndStepTutorial, and NoneStep. The order matters. The index is incremented and the next step
    /// loaded before OnCompleteStepExtension runs, so the completion effects are read from the
    /// newly loaded step, not from the finished one.
    /// </summary>
    private void OnCompletedStep()
    {
        NpcChatBox.gameObject.SetActive(false);
        StepTutorialIndex++;

        tutorialStepManager.LoadConfigTutorialStepData(StepTutorialIndex);
        var tutorialStep = tutorialStepManager.tutorialStepDataCurrent;
        OnCompleteStepExtension();
        if (tutorialStep.timeDelay > 0.25f || tutorialStep.isChangeScene)
            ActiveBGFaded(false);

        // Steps marked isChangeScene or isStartOnEndBattle are loaded but not shown here. They
        // wait for a later call to the public ShowNextTutorialIndex.
        if (!tutorialStep.isChangeScene && !tutorialStep.isStartOnEndBattle)
            ShowNextTutorialIndex();
    }

    #endregion





    #region "LISTENER ALL EVENT"

    void AddListener()
    {
        NpcChatBox.CompleteStep += OnCompletedStep;
        // The connection handler is attached only if the network singleton already exists when
        // Start runs.
        if (ManualSingletonMono<SGUNet>.Instance != null)
        {
            ManualSingletonMono<SGUNet>.Instance.OnConnectToPlayfabSuccess += OnConnectedToServer;
        }

        // Popups showing raise tutorialCanvas to 501 and popups hiding restore it to 499, in both
        // cases only while isTutorial is true.
        PopupOpenChest.OnShowPopup += IncreaseCanvasOrder;
        PopupOpenChest.OnHidePopup += DecreaseCanvasOrder;
        PopupChestInfo.OnShowPopup += IncreaseCanvasOrder;
        PopupChestInfo.OnHidePopup += DecreaseCanvasOrder;
        ResultDialogUI.OnShowPopup += IncreaseCanvasOrder;
        ResultDialogUI.OnHidePopup += DecreaseCanvasOrder;
        // While a tutorial runs, message boxes and the loading overlay are hidden as soon as they
        // appear.
        UIMessageBox.OnShowPopup += DisableUIMessageBox;
        UIManager.OnShowLoading += DisableUIManagerLoading;
    }




    void RemoveListener()
    {
        NpcChatBox.CompleteStep -= OnCompletedStep;
        if (ManualSingletonMono<SGUNet>.Instance != null)
        {
            ManualSingletonMono<SGUNet>.Instance.OnConnectToPlayfabSuccess -= OnConnectedToServer;
        }
        PopupChooseAccount.OnShowPopup -= DecreaseCanvasOrder;
        PopupChooseAccount.OnHidePopup -= IncreaseCanvasOrder;

        PopupOpenChest.OnShowPopup -= IncreaseCanvasOrder;
        PopupOpenChest.OnHidePopup -= DecreaseCanvasOrder;
        PopupChestInfo.OnShowPopup -= IncreaseCanvasOrder;
        PopupChestInfo.OnHidePopup -= DecreaseCanvasOrder;
        ResultDialogUI.OnShowPopup -= IncreaseCanvasOrder;
        ResultDialogUI.OnHidePopup -= DecreaseCanvasOrder;
        UIMessageBox.OnShowPopup -= DisableUIMessageBox;
        UIManager.OnShowLoading -= DisableUIManagerLoading;
    }

    /// <summary>
    /// Waits until the target id is registered, retrying every 0.15 s. When the budget runs out, it
    /// reverts the main-menu UI and skips the current main step. A key that maps to a destroyed
    /// object also skips, because Unity's == treats destroyed objects as null. Otherwise it passes
    /// the object to the GameObject overload with the current step's arrow type.
    /// </summary>
    IEnumerator SetActiveObj(TutorialObject tut_obj, bool isRemoveListener = false, bool hidePreviousUI = true)
    {
        while (!TutorialUIList.ContainsKey((int)tut_obj))
        {
            Debug.LogError("Dictionary Not Have This Button -> " + tut_obj.ToString());
            yield return new WaitForSeconds(0.15f);

            timeSkipTutorial -= 0.15f;
            if (timeSkipTutorial <= 0)
            {
                if (TutorialHelperUI.instance != null)
                    TutorialHelperUI.instance.RevertAllMainMenuUI();
                Debug.Log("SKIP TUTORIAL");
                SkipTutorial();
                break;
            }
            
        }
        timeSkipTutorial = 3f;
        if (TutorialUIList.ContainsKey((int)tut_obj))
        {
            var findObj = TutorialUIList[(int)tut_obj];
            if (findObj == null)
            {
                if (TutorialHelperUI.instance != null)
                    TutorialHelperUI.instance.RevertAllMainMenuUI();
                Debug.LogError("TutorialUIList missing GameObject -> " + tut_obj.ToString());
                Debug.LogError("End TUTORIAL");
                SkipTutorial();

            }
            else
                SetActiveObj(findObj, tutorialStepManager.tutorialStepDataCurrent.arrowType, isRemoveListener, hidePreviousUI);
        }
    }


    /// <summary>
    /// Highlights obj by placing an interactive clone of it in buttonContainer. Finishing the
    /// clone's click or toggle ends the step.
    /// </summary>
    public void SetActiveObj(GameObject obj, TutorialArrowType arrowType, bool isRemoveListener = false, bool hidePreviousUI = true)
    {
        if (hidePreviousUI)
            HideAllUI();

        // Instantiate makes the clone without a parent. SetParent keeps its world position, and
        // position is set again after pivot and anchors change so the clone ends up exactly over
        // the original.
        var item = Instantiate(obj);
        item.transform.position = obj.transform.position;
        item.transform.SetParent(buttonContainer.transform);
        item.transform.localScale = obj.transform.localScale;
        item.GetComponent<RectTransform>().sizeDelta = obj.GetComponent<RectTransform>().sizeDelta;

        item.GetComponent<RectTransform>().pivot = obj.GetComponent<RectTransform>().pivot;
        item.GetComponent<RectTransform>().anchorMin = obj.GetComponent<RectTransform>().anchorMin;
        item.GetComponent<RectTransform>().anchorMax = obj.GetComponent<RectTransform>().anchorMax;

        item.GetComponent<RectTransform>().position = obj.GetComponent<RectTransform>().position;
        item.GetComponent<RectTransform>().SetWidth(obj.GetComponent<RectTransform>().GetWidth());
        item.GetComponent<RectTransform>().SetHeight(obj.GetComponent<RectTransform>().GetHeight());
        // For ability slots, the data fields are assigned across explicitly from the original's
        // components.
        if (obj.GetComponent<AbilityItemPrefab>() != null)
        {
            var ability = item.GetComponent<AbilityItemPrefab>();
            ability.Data = obj.GetComponent<AbilityItemPrefab>().Data;


        }
        if(obj.GetComponent<AbilitySlotEquip>() != null)
        {
            var ability = item.GetComponent<AbilitySlotEquip>();
            ability.ItemData = obj.GetComponent<AbilitySlotEquip>().ItemData;
        }
       
        
        var button = item.GetComponent<Button>();
        var toggle = item.GetComponent<Toggle>();


        if (button != null)
        {
            button.interactable = true;
            // With isRemoveListener, clicking the clone only ends the step. Otherwise the clone's
            // onClick becomes the same UnityEvent instance as the original's, so the original
            // handlers also run and EndStepTutorial is attached to that shared event until
            // HideAllUI removes it.
            if (isRemoveListener)
                button.onClick.RemoveAllListeners();
            else
                button.onClick = obj.GetComponentInChildren<Button>().onClick;
            button.onClick.AddListener(EndStepTutorial);
            button.transition = Selectable.Transition.ColorTint;
        }
        if (toggle != null)
        {
            // The toggle starts off, so switching it on fires onValueChanged(true), which ends the
            // step through EndStepTutorialOnToggle. Switching it off is ignored.
            toggle.isOn = false;
            if (isRemoveListener)
                toggle.onValueChanged.RemoveAllListeners();
            else
                toggle.onValueChanged = obj.GetComponentInChildren<Toggle>().onValueChanged;
            toggle.onValueChanged.AddListener(EndStepTutorialOnToggle);
        }


        item.SetActive(true);

        // Multi-button steps can have several targets at once, and the single arrow or border
        // could mark only one of them. Each target therefore gets its own border clone sized to
        // the item, and the arrow is hidden.
        if (tutorialStepManager.tutorialStepDataCurrent.typeStep == TypeStep.MutiButtonSelect)
        {
            arrowObj.SetActive(false);
            
            var borderItem = Instantiate(buttonBorderObj);
            borderItem.transform.position = obj.transform.position;
            borderItem.transform.SetParent(buttonContainer.transform);
            borderItem.transform.localScale = obj.transform.localScale;
            borderItem.GetComponent<RectTransform>().sizeDelta = item.GetComponent<RectTransform>().sizeDelta;

            borderItem.GetComponent<RectTransform>().pivot = item.GetComponent<RectTransform>().pivot;
            borderItem.GetComponent<RectTransform>().anchorMin = item.GetComponent<RectTransform>().anchorMin;
            borderItem.GetComponent<RectTransform>().anchorMax = item.GetComponent<RectTransform>().anchorMax;

            borderItem.GetComponent<RectTransform>().position = item.GetComponent<RectTransform>().position;
            borderItem.GetComponent<RectTransform>().SetWidth(item.GetComponent<RectTransform>().GetWidth());
            borderItem.GetComponent<RectTransform>().SetHeight(item.GetComponent<RectTransform>().GetHeight());

            
            
            borderItem.SetActive(true);

            if (ListMutiBtnBorderObj == null)
            {
                ListMutiBtnBorderObj = new List<GameObject>();
            }

            ListMutiBtnBorderObj.Add(borderItem);


        }
        else if (arrowType != TutorialArrowType.arrow)
        {
            // Arrow types other than arrow reuse the single buttonBorderObj, fitted to the clone.
            // SetAsLastSibling moves it to the end of its parent's children, which Unity UI draws
            // last.
            arrowObj.SetActive(false);
            buttonBorderObj.SetActive(true);
            buttonBorderObj.GetComponent<RectTransform>().pivot = item.GetComponent<RectTransform>().pivot;
            buttonBorderObj.GetComponent<RectTransform>().anchorMin = item.GetComponent<RectTransform>().anchorMin;
            buttonBorderObj.GetComponent<RectTransform>().anchorMax = item.GetComponent<RectTransform>().anchorMax;

            buttonBorderObj.GetComponent<RectTransform>().position = item.GetComponent<RectTransform>().position;
            buttonBorderObj.GetComponent<RectTransform>().SetWidth(item.GetComponent<RectTransform>().GetWidth());
            buttonBorderObj.GetComponent<RectTransform>().SetHeight(item.GetComponent<RectTransform>().GetHeight());
            buttonBorderObj.transform.SetAsLastSibling();
        }
        else// arrowType==Default
        {

            arrowObj.SetActive(true);
            buttonBorderObj.SetActive(false);

            // The default arrow points at a child named PosTarget if the clone has one, otherwise
            // at the clone's whole rect.
            if (item.transform.Find("PosTarget") != null)
            {
                var posTarget = item.transform.Find("PosTarget") as RectTransform;
                arrowObj.GetComponent<RectTransform>().position = posTarget.position;
                arrowObj.GetComponent<RectTransform>().SetWidth(posTarget.GetWidth());
                arrowObj.GetComponent<RectTransform>().SetHeight(posTarget.GetHeight());
                arrowObj.transform.SetAsLastSibling();
            }
            else
            {
                arrowObj.GetComponent<RectTransform>().position = item.GetComponent<RectTransform>().position;
                arrowObj.GetComponent<RectTransform>().SetWidth(item.GetComponent<RectTransform>().GetWidth());
                arrowObj.GetComponent<RectTransform>().SetHeight(item.GetComponent<RectTransform>().GetHeight());
                arrowObj.transform.SetAsLastSibling();
            }
            
        }
        // Recorded so that HideAllUI can later deactivate the clone and detach its listeners.
        buttonItems.Add(item);


    }

    /// <summary>
    /// Deactivates the arrow, the border, every clone and every multi-button border. It also
    /// removes EndStepTutorial from the clones so a hidden clone cannot end a later step.
    /// </summary>
    void HideAllUI()
    {
        arrowObj.SetActive(false);
        buttonBorderObj.SetActive(false);
        for (int i = 0; i < buttonItems.Count; i++)
        {
            if (buttonItems[i].GetComponent<Button>() != null) //button
            {
                buttonItems[i].GetComponent<Button>().onClick.RemoveListener(EndStepTutorial);
            }
            if (buttonItems[i].GetComponent<Toggle>() != null) //toggle
            {
                buttonItems[i].GetComponent<Toggle>().onValueChanged.RemoveListener(EndStepTutorialOnToggle);
            }

            buttonItems[i].SetActive(false);
        }

        for (int i = 0; i < ListMutiBtnBorderObj.Count; i++)
        {
            ListMutiBtnBorderObj[i].SetActive(false);
        }
    }

    /// <summary>
    /// Rebuilds TutorialUIList from the CustomTutorialIndex components under the roots of
    /// MainGameUI and UIManager. Waiting for the end of the frame lets UI built in this frame be
    /// included. Each scan adds the active components, then inactive ones that are marked
    /// isHideActive.
    /// </summary>
    IEnumerator CollectTutorialObj(int customTutorialIndex)
    {
        if (TutorialUIList == null)
            TutorialUIList = new Dictionary<int, GameObject>();

        TutorialUIList.Clear();

        yield return new WaitForEndOfFrame();
        if (ManualSingletonMono<MainGameUI>.Instance != null)
        {
            CustomTutorialIndex[] activeTutorialIndexes = ManualSingletonMono<MainGameUI>.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>();
            for (int i = 0; i < activeTutorialIndexes.Length; i++)
            {
                AddObject(activeTutorialIndexes[i]);
            }
            CustomTutorialIndex[] allTutorialIndexes = ManualSingletonMono<MainGameUI>.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>(true);
            for (int i = 0; i < allTutorialIndexes.Length; i++)
            {
                if (allTutorialIndexes[i].isHideActive)
                    AddObject(allTutorialIndexes[i]);
            }
        }

        if (UIManager.Instance != null)
        {
            CustomTutorialIndex[] activeTutorialIndexes = UIManager.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>();
            for (int i = 0; i < activeTutorialIndexes.Length; i++)
            {
                AddObject(activeTutorialIndexes[i]);
            }

            CustomTutorialIndex[] allTutorialIndexes = UIManager.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>(true);
            for (int i = 0; i < allTutorialIndexes.Length; i++)
            {
                if (allTutorialIndexes[i].isHideActive)
                    AddObject(allTutorialIndexes[i]);
            }
        }


        // Repeats the scans every 0.15 s with no time limit of its own. It ends when the id
        // appears or when StopAllCoroutines runs in EndTutorial or StopTutorial.
        while (!TutorialUIList.ContainsKey(customTutorialIndex))
        {
            yield return new WaitForSeconds(0.15f);

            if (ManualSingletonMono<MainGameUI>.Instance != null)
            {
                CustomTutorialIndex[] activeTutorialIndexes = ManualSingletonMono<MainGameUI>.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>();
                for (int i = 0; i < activeTutorialIndexes.Length; i++)
                {
                    AddObject(activeTutorialIndexes[i]);
                }
                CustomTutorialIndex[] allTutorialIndexes = ManualSingletonMono<MainGameUI>.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>(true);
                for (int i = 0; i < allTutorialIndexes.Length; i++)
                {
                    if (allTutorialIndexes[i].isHideActive)
                        AddObject(allTutorialIndexes[i]);
                }
            }

            if (UIManager.Instance != null)
            {
                CustomTutorialIndex[] activeTutorialIndexes = UIManager.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>();
                for (int i = 0; i < activeTutorialIndexes.Length; i++)
                {
                    AddObject(activeTutorialIndexes[i]);
                }

                CustomTutorialIndex[] allTutorialIndexes = UIManager.Instance.transform.root.GetComponentsInChildren<CustomTutorialIndex>(true);
                for (int i = 0; i < allTutorialIndexes.Length; i++)
                {
                    if (allTutorialIndexes[i].isHideActive)
                        AddObject(allTutorialIndexes[i]);
                }
            }


        }
    }

    /// <summary>
    /// The last registration wins. When the same UI_Index is found again, for example in the
    /// UIManager pass after the MainGameUI pass, the newer object replaces the stored one.
    /// </summary>
    void AddObject(CustomTutorialIndex obj)
    {
        if (!TutorialUIList.ContainsKey(obj.UI_Index))
            TutorialUIList.Add(obj.UI_Index, obj.gameObject);
        else
            TutorialUIList[obj.UI_Index] = obj.gameObject;
    }

    #endregion

    //call function on all tutorialEvent 

    #region Tutorial Step Function


    void OnConnectedToServer()
    {
        // Only the first connection after startup, or after StopTutorial, starts the tutorial. A
        // stored step below GameConst.MAX_STEP_TUTORIAL resumes from that main step. If PlayerMe
        // is null the flag is not set, so a later connection tries again.
        if (!isStartTutorial)
        {
            if (SGPlayersManager.PlayerMe != null)
            {
                int step = SGPlayersManager.PlayerMe.Property.TutorialStep;
                if (step < GameConst.MAX_STEP_TUTORIAL)
                    ContinueTutorialOnStep(step);
                else
                    Debug.Log("You Are Complete Tutorial");
                isStartTutorial = true;
            }
        }
    }

    /// <summary>
    /// Builds offline battle data for both sides from the battle config, then loads the battle
    /// scene. The scene still loads when no config matches the index.
    /// </summary>
    public void OpenSceneTutorialBattle(int index)
    {

        List<GeneralItemEquipped> itemSumary;
        ConfigTutorialBattleRecord tutBattleConfig = SGConfigManager.configTutorialBattle.GetConfigByTutorialBattleIndex(index);
        if (tutBattleConfig != null)
        {
            // These are static values on TutorialConstant, so they outlive this call and the scene
            // load.
            TutorialConstant.TUT_PERCENT_HP_RECEIVE = tutBattleConfig.percentHpCheat;
            TutorialConstant.TUT_HP_ENEMY = tutBattleConfig.hpEnemy;
            isSkipCoolDownAbility = tutBattleConfig.isSkipCoolDownAbility;
            PlayerBattleDataTutorial enemyData = tutBattleConfig.GetEnemyBattleDataTutorial();
            if (enemyData != null)
            {
                Debug.Log("nick nAME: " + enemyData.nickName);
                SGPlayersManager.Challenger = new PlayerModel();
                SGPlayersManager.Challenger.Nickname = enemyData.nickName;
                SGPlayersManager.Challenger.Level = enemyData.level;
                SGPlayersManager.Challenger.RankPoint = enemyData.rankPoint;
                SGPlayersManager.Challenger.ItemsEquipped = new List<GeneralItemEquipped>();
                SGPlayersManager.Challenger.AbilityEquipped = new List<GeneralItemEquipped>();
                SGPlayersManager.Challenger.CharacterEquipped = new List<GeneralItemEquipped>();
                //set offline use as placeholder
                itemSumary = new List<GeneralItemEquipped>();
                if (enemyData.itemEquippedDataTutorials != null)
                {
                    for (int i = 0; i < enemyData.itemEquippedDataTutorials.Length; i++)
                    {
                        GeneralItemEquipped item = new GeneralItemEquipped();
                        item.itemClass = enemyData.itemEquippedDataTutorials[i].itemClass;
                        item.id = enemyData.itemEquippedDataTutorials[i].itemId;
                        item.level = enemyData.itemEquippedDataTutorials[i].itemLevel;
                        item.idChar = enemyData.itemEquippedDataTutorials[i].idChar;
                        itemSumary.Add(item);
                    }
                }

                // Items are sorted by an exact, case-sensitive match on itemClass. Weapon and
                // Equipment go to ItemsEquipped, Ability and Character to their own lists, and any
                // other class is dropped.
                for (int i = 0; i < itemSumary.Count; i++)
                {
                    GeneralItemEquipped item = itemSumary[i];
                    if (item.itemClass.Equals("Weapon") || item.itemClass.Equals("Equipment"))
                    {
                        SGPlayersManager.Challenger.ItemsEquipped.Add(item);
                    }
                    else if (item.itemClass.Equals("Ability"))
                    {
                        SGPlayersManager.Challenger.AbilityEquipped.Add(item);
                    }
                    else if (item.itemClass.Equals("Character"))
                    {
                        SGPlayersManager.Challenger.CharacterEquipped.Add(item);
                    }
                }
            }

            //playerMe

            SGPlayersManager.PlayerMe.Nickname = TutorialConstant.TUT_DEFAULT_NAME;
            // New lists replace PlayerMe's, so the snapshot lists taken by SaveListEquippedOrigin
            // stay unchanged for the later revert.
            SGPlayersManager.PlayerMe.ItemsEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.AbilityEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.CharacterEquipped = new List<GeneralItemEquipped>();
            //set offline use as placeholder
            itemSumary = new List<GeneralItemEquipped>();
            PlayerBattleDataTutorial playerBattleTutorialModel = tutBattleConfig.GetPlayerBattleDataTutorial();
            if (playerBattleTutorialModel.itemEquippedDataTutorials != null)
            {
                for (int i = 0; i < playerBattleTutorialModel.itemEquippedDataTutorials.Length; i++)
                {
                    GeneralItemEquipped item = new GeneralItemEquipped();
                    item.itemClass = playerBattleTutorialModel.itemEquippedDataTutorials[i].itemClass;
                    item.id = playerBattleTutorialModel.itemEquippedDataTutorials[i].itemId;
                    item.level = playerBattleTutorialModel.itemEquippedDataTutorials[i].itemLevel;
                    item.idChar = playerBattleTutorialModel.itemEquippedDataTutorials[i].idChar;
                    itemSumary.Add(item);
                }
            }

            for (int i = 0; i < itemSumary.Count; i++)
            {
                GeneralItemEquipped item = itemSumary[i];
                if (item.itemClass.Equals("Weapon") || item.itemClass.Equals("Equipment"))
                {
                    SGPlayersManager.PlayerMe.ItemsEquipped.Add(item);
                }
                else if (item.itemClass.Equals("Ability"))
                {
                    SGPlayersManager.PlayerMe.AbilityEquipped.Add(item);
                }
                else if (item.itemClass.Equals("Character"))
                {
                    SGPlayersManager.PlayerMe.CharacterEquipped.Add(item);
                }
            }
        }
        SGSceneManager.LoadLevel("scene_battle_floatingisland");
    }

    /// <summary>
    /// Replaces the equipment lists instead of clearing them, for the same reason as the snapshot
    /// above, then gives the player the default character again.
    /// </summary>
    void ClearEquipmentPlayerMe()
    {

        if (SGPlayersManager.PlayerMe != null)
        {
            SGPlayersManager.PlayerMe.ItemsEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.AbilityEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.CharacterEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.AddDefaultCharacter();
        }
    }

    /// <summary>
    /// Builds a local chest result from config, with zero gold and isTutorial set, and shows the
    /// open-chest popup. If the config has no rewards, the popup still opens with an empty item
    /// list.
    /// </summary>
    public void OpenChestTutorial(int index)
    {
        ChestRewardInfo chestRewardInfo = new ChestRewardInfo();

        chestRewardInfo.itemsRewardExp = new List<ItemRewardExp>();
        chestRewardInfo.items = new List<ItemGrantResponse>();
        ConfigTutorialOpenChestRecord tutorialChestConfig = SGConfigManager.configTutorialOpenChest.GetConfigByTutorialChestIndex(index);
        ItemOpenChestTutorial[] listRewardInChest = tutorialChestConfig.GetItemOpenChestTutorials();
        if (listRewardInChest != null)
        {

            for (int i = 0; i < listRewardInChest.Length; i++)
            {

                ItemGrantResponse r = new ItemGrantResponse();
                r.id = listRewardInChest[i].itemId;
                r.itemClass = listRewardInChest[i].itemClass;
                if (listRewardInChest[i].customDataTutorials != null)
                {
                    r.customData = new Dictionary<string, string>();
                    for (int j = 0; j < listRewardInChest[i].customDataTutorials.Length; j++)
                    {
                        // Dictionary.Add throws if one reward lists the same custom-data key
                        // twice.
                        r.customData.Add(listRewardInChest[i].customDataTutorials[j].key, listRewardInChest[i].customDataTutorials[j].value);
                    }
                }

                chestRewardInfo.items.Add(r);

            }

        }
        else
            Debug.Log("Load OpenChestDataTutorial Fail");
        chestRewardInfo.goldReward = 0;
        chestRewardInfo.isTutorial = true;
        UIManager.ShowDialog(UIDialogName.PopupOpenChest, chestRewardInfo);
    }

    /// <summary>
    /// Runs offline with no server call. The upgraded level and exp come from
    /// TutorialPlayerDataManager's cloned inventory and are copied into the ability shown in
    /// AbilityUI. Reselecting that ability refreshes its panel. Nothing happens unless all three
    /// singletons exist.
    /// </summary>
    public void UpgradeTutorialAbility()
    {
        Debug.Log("Upgrade Ability Offline");
        if(TutorialHelperUI.instance!=null&&AbilityUI.Instance!=null&&Singleton<TutorialPlayerDataManager>.Instance!=null)
        {
            TutorialHelperUI.instance.UpdateAbilityInfo();
            TutorialHelperUI.instance.UpdateUserProfileDataTutorial();

            int idItemUpgrade = tutorialStepManager.tutorialStepDataCurrent.idItemAbilityUpgrade;
           
            AbilityItemData itemData = AbilityUI.Instance.ListAbilityCur.Find(r => r.ID == idItemUpgrade);
           
            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility.ContainsKey(idItemUpgrade))
            {
                AbilityDetail itemDetail = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listAbility[idItemUpgrade];
                if (itemData != null)
                {
                    itemData.Level = itemDetail.Level;
                    itemData.Exp = itemDetail.Exp;
                    Debug.Log("Upgrade LV Ability success OFFLINE" + idItemUpgrade);
                    AbilityUI.Instance.OnClickAbilityItem(itemData);
                }
            }

            // If the upgrade button's first-layer clip name contains Ready, the End trigger is
            // fired and the button status is cleared.
            if (AbilityUI.Instance.Anim_Btn_Upgrade.GetCurrentAnimatorClipInfo(0)[0].clip.name.Contains("Ready"))
            {
                AbilityUI.Instance.Anim_Btn_Upgrade.SetTrigger("End");
                AbilityUI.Instance.StatusButtonUpgrade = false;
            }
            AbilityUI.Instance.mLoopListView.RefreshAllShownItem();
        }
       
    }

    /// <summary>
    /// Applies a scripted equipment upgrade offline. The dropped materials are removed from the
    /// upgrade list, the list view is resized, and the cloned inventory's level and exp are copied
    /// into the selected item and the matching equipped slot.
    /// </summary>
    public void UpgradeTutorialEquipment()
    {
        Debug.Log("Upgrade Offline");
        if (TutorialHelperUI.instance != null && UpgradeItemUI.instance != null && SGPlayersManager.PlayerMe != null)
        {
            TutorialHelperUI.instance.UpdateEquipmentInfo();
            TutorialHelperUI.instance.UpdateUserProfileDataTutorial();
            string instanceIdItemUpgrade = tutorialStepManager.tutorialStepDataCurrent.instanceIdItemEquipmentUpgrade;
            ItemDetail itemDetail = null;
            if (Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems.ContainsKey(instanceIdItemUpgrade))
            {
                itemDetail = Singleton<TutorialPlayerDataManager>.Instance.InventoryClone.listItems[instanceIdItemUpgrade];
            }

            List<string> ListMaterials = new List<string>();
            for (int i = 0; i < UpgradeItemUI.instance.ListItemDropMaterial.Count; i++)
            {
                ListMaterials.Add(UpgradeItemUI.instance.ListItemDropMaterial[i].id);
            }
            UpgradeItemUI.instance.valueUpgrade = 0;
            for (int i = 0; i < ListMaterials.Count; i++)
            {
                // If a material id is no longer in ListItemCur, Find returns null and Remove
                // leaves the list unchanged.
                ItemUpgradeData itemData = UpgradeItemUI.instance.ListItemCur.Find(r => r.id == ListMaterials[i]);
                UpgradeItemUI.instance.ListItemCur.Remove(itemData);
            }
            EquipmentUI.Instance.FillterItem(1);
           

            // The list view shows four items per row, rounded up. For example, 10 items give 10 /
            // 4 = 2 rows plus 1 for the remainder of 2, so 3 rows.
            int n = UpgradeItemUI.instance.ListItemCur.Count / 4;
            if (UpgradeItemUI.instance.ListItemCur.Count % 4 > 0)
                ++n;


            UpgradeItemUI.instance.mLoopListView.SetListItemCount(n, false);
            UpgradeItemUI.instance.mLoopListView.RefreshAllShownItem();

            if (itemDetail != null)
            {
                UpgradeItemUI.instance.ItemSelected.itemDetail.Level = itemDetail.Level;
                UpgradeItemUI.instance.ItemSelected.itemDetail.Exp = itemDetail.Exp;
            }

            UpgradeItemUI.instance.UpdateInfoItemSelected(true);
            UpgradeItemUI.instance.Tog_SelectAll.isOn = false;

            // The equipped slot is found by instance id. Its display is refreshed and EquipmentUI
            // is re-pointed at the upgraded item only when both the slot and the cloned detail
            // exist.
            InventorySlotEquipItem itemEquipped = InventoryUI.Instance.ListItemSlotEquip.Find(r => r.ItemSelected.instanceId == instanceIdItemUpgrade);
            if (itemEquipped != null && itemDetail != null)
            {
                itemEquipped.ItemSelected.itemDetail.Level = itemDetail.Level;
                itemEquipped.ItemSelected.itemDetail.Exp = itemDetail.Exp;
                itemEquipped.SetDataSlot(itemEquipped.ItemSelected);
                EquipmentUI.Instance.ItemSelected = UpgradeItemUI.instance.ItemSelected;
                EquipmentUI.Instance.OnClickEquipItem();
            }


        }


    }

    public void DisableInventoryUI()
    {
        if (MainMenuUI.instance != null)
        {
            MainMenuUI.instance.ChangeUI(0);
        }

    }

    /// <summary>
    /// Applies the current step's show-time flags in the order written. CustomSceneMainUITutorial
    /// runs for every step whenever the helper exists.
    /// </summary>
    void OnShowStepExtension()
    {
        TutorialStepData tutorialStep = tutorialStepManager.tutorialStepDataCurrent;
        if (tutorialStep.isClearEquipment)
        {
            ClearEquipmentPlayerMe();
        }

        if (tutorialStep.isOpenChest)
            OpenChestTutorial(tutorialStep.chestIndex);

        if (tutorialStep.isDisableInventoryUI)
            DisableInventoryUI();

        if (tutorialStep.isAddChestToSlot && TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.AddChestToSlot();
        }


        if (tutorialStep.isShowPopupChestInfo && TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.ShowPopupChestInfo();
        }

        if (tutorialStep.isUnlockChest && TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.UnlockChest();
        }

        if (tutorialStep.isHidePopupChestInfo)
        {
            UIManager.HideDialog(UIDialogName.PopupChestInfo);
        }

        if (tutorialStep.isRemoveChestSlot && TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.RemoveChestSlot();
        }

        if (TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.CustomSceneMainUITutorial();
        }

    }

    /// <summary>
    /// Runs from OnCompletedStep with the newly loaded step's flags. isLoadScene and
    /// isOpenTutorialBattle both request scene loads, so a step with both set asks for two loads.
    /// </summary>
    void OnCompleteStepExtension()
    {
        TutorialStepData tutorialStep = tutorialStepManager.tutorialStepDataCurrent;
        if (tutorialStep.isLoadScene)
        {
            SGSceneManager.LoadLevel(tutorialStep.sceneName);
        }
        if (tutorialStep.isOpenTutorialBattle)
        {
            OpenSceneTutorialBattle(tutorialStep.tutorialBattleIndex);
        }

        if (tutorialStep.isUpgradeAbility)
        {
            UpgradeTutorialAbility();
        }

        if (tutorialStep.isUpgradeEquipment)
        {
            UpgradeTutorialEquipment();
        }

        // isEndStep marks the end of a main step, so progress is saved to PlayFab here.
        if (tutorialStep.isEndStep)
        {
            SaveTutorialStep();
        }

        if (tutorialStep.isShowAnimDefeatEnemy && TutorialHelperBattle.instance != null)
        {
            TutorialHelperBattle.instance.ShowAnimDefeatEnemy();
        }

        if (tutorialStep.isStartBattle && ManualSingletonMono<GameController>.Instance != null && TutorialHelperBattle.instance != null)
        {
            ManualSingletonMono<GameController>.Instance.startedGame = true;
            GameController.MainCamCtrl.enabled = true;
            // InvokeRepeating calls the named method on TutorialHelperBattle every second,
            // starting after one second. The string must match that method's name exactly.
            TutorialHelperBattle.instance.InvokeRepeating("CountDownDropMapTutorial", 1, 1);
        }
    }


    #endregion


    /// <summary>
    /// The flag is set even when PlayerMe is null. In that case the snapshot keeps the empty
    /// initial lists and the default name, and callers in this class will not try again.
    /// </summary>
    public void SaveListEquippedOrigin()
    {
        if (SGPlayersManager.PlayerMe != null)
        {

            listAbilityEquippedOrigin = SGPlayersManager.PlayerMe.AbilityEquipped;
            listItemEquippedOrigin = SGPlayersManager.PlayerMe.ItemsEquipped;
            userNameOrigin = SGPlayersManager.PlayerMe.Nickname;

        }
        isSaveItemEquipped = true;
    }
    void EndStepTutorialOnToggle(bool isOn)
    {
        if (isOn)
        {
            EndStepTutorial();
        }

    }

    /// <summary>
    /// Hiding first detaches EndStepTutorial from the current clones before the next step builds
    /// new ones.
    /// </summary>
    void EndStepTutorial()
    {
        HideAllUI();
        OnCompletedStep();
    }

    /// <summary>
    /// Maps a main-step id to its first fine step and loads that step's data without showing it. An
    /// unknown id changes nothing. Index 0 means a fresh start and logs a begin event. Higher
    /// indexes mean resuming, so the current player data is treated as real and snapshotted.
    /// </summary>
    void ContinueTutorialOnStep(int index)
    {
        ConfigTutorialMainStepRecord mainStep = SGConfigManager.configTutorialMainStep.GetConfigById(index);
        if (mainStep == null) return;
        StepTutorialIndex = mainStep.stepTutorialIndex;
        tutorialStepManager.LoadConfigTutorialStepData(StepTutorialIndex);
        MainStepTutorialCurrent = index;
        isTutorial = true;

        if (index > 0)
        {
            isLoadPlayerMeDataReal = true;

            if (!isSaveItemEquipped)
            {
                SaveListEquippedOrigin();
            }
            if (!isSaveUserDataOrigin)
            {
                SaveUserProfileDataOrigin();
            }

        }
        else
        {
            RALNEREX.PFLog.LogEvent.TutorialBegin();
        }
    }



    #region "UPDATE STATUS TUTORIAL"    


    /// <summary>
    /// Increments first, so the saved value is the next main step. PlayerMe's TutorialStep is
    /// updated only in the success callback, and a failure is only logged. The completion analytics
    /// use MainStepTutorialCurrent - 1 and are sent without waiting for the save. For example, at
    /// main step 3 it saves 4 and reports step 3 complete.
    /// </summary>
    public void SaveTutorialStep()
    {
        MainStepTutorialCurrent++;
        bool OnSavingStep = true;
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("Tutorial_Step", MainStepTutorialCurrent.ToString());
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest
        {
            Data = data
        }, res =>
        {
            OnSavingStep = false;
            SGPlayersManager.PlayerMe.Property.TutorialStep = MainStepTutorialCurrent;


        }, error =>
        {
            OnSavingStep = false;
            Debug.Log("Saving Tutorial Step Failed");


        });

        ConfigTutorialMainStepRecord mainStepRecord = SGConfigManager.configTutorialMainStep.GetConfigById(MainStepTutorialCurrent - 1);
        if (mainStepRecord != null)
        {
            ADAnalytic.TutorialComplete(mainStepRecord.tutorialMainStepName);
            RALNEREX.PFLog.LogEvent.TutorialComplete(mainStepRecord.tutorialMainStepName);
        }

    }

    /// <summary>
    /// StopAllCoroutines runs first so pending step, wait and collect coroutines cannot reopen UI.
    /// The teardown runs only while isTutorial is true. The real equipment is restored before the
    /// nickname dialog opens.
    /// </summary>
    public void EndTutorial(bool isSkip = false)
    {
        StopAllCoroutines();

        if (isTutorial)
        {
            isTutorial = false;
            raycastBlocker.SetActive(false);
            ActiveBGFaded(false);
            NpcChatBox.gameObject.SetActive(false);
            buttonContainer.gameObject.SetActive(false);
            GetDataReal();

            UIManager.ShowDialog(UIDialogName.PopupLogin_ChoseANickName, null);

            isTutoriaPick = true;

            // Set to 9 so that SaveTutorialStep increments it and stores 10, and reports main step
            // 9 complete.
            MainStepTutorialCurrent = 9;
            SaveTutorialStep();
            RevertUserProfileDataOrigin();

            tutorialCanvas.sortingOrder = 499;

            if(TutorialHelperUI.instance!=null)
            {
                if (TutorialHelperUI.instance.btnBattle != null)
                {
                    TutorialHelperUI.instance.btnBattle.SetActive(false);
                }
            }

            RALNEREX.PFLog.LogEvent.TutorialFinish(1);
            
        }
    }

    /// <summary>
    /// Removes the tutorial equipment from the player model, the character model and the inventory
    /// slots, then reassigns the snapshot lists.
    /// </summary>
    void GetDataReal()
    {
        ClearEquipmentPlayerMe();
        if (TutorialHelperUI.instance != null)
        {
            TutorialHelperUI.instance.RemoveAllEquipmentOnCharacterModel();
        }
        ClearEquipmentItemEquipped();
        ClearAbilityItemEquipped();
        RevertAllItemEquipped();
    }


    /// <summary>
    /// Runs the same teardown as EndTutorial but saves no progress and shows no dialog. It also
    /// clears isStartTutorial so a later connection can start the tutorial again.
    /// </summary>
    public void StopTutorial()
    {
        StopAllCoroutines();

        if (isTutorial)
        {
            isTutorial = false;
            raycastBlocker.SetActive(false);
            ActiveBGFaded(false);
            NpcChatBox.gameObject.SetActive(false);
            buttonContainer.gameObject.SetActive(false);

            ClearEquipmentPlayerMe();
            if (TutorialHelperUI.instance != null)
            {
                TutorialHelperUI.instance.RemoveAllEquipmentOnCharacterModel();
            }
            ClearEquipmentItemEquipped();
            ClearAbilityItemEquipped();
            RevertAllItemEquipped();
            RevertUserProfileDataOrigin();

            tutorialCanvas.sortingOrder = 499;

            if (TutorialHelperUI.instance != null)
            {
                if (TutorialHelperUI.instance.btnBattle != null)
                {
                    TutorialHelperUI.instance.btnBattle.SetActive(false);
                }
            }

            isStartTutorial = false;
        }
    }

    /// <summary>
    /// Reports the skip for the current main step. Below main step 9 it stops, moves to the next
    /// main step, prepares that step and reloads scene_ui. For example, a skip at main step 4
    /// resumes at main step 5 without saving progress. At 9 or above it ends the tutorial.
    /// </summary>
    void SkipTutorial()
    {
        ConfigTutorialMainStepRecord mainStepRecord = SGConfigManager.configTutorialMainStep.GetConfigById(MainStepTutorialCurrent);

        if (mainStepRecord != null)
        {
            ADAnalytic.TutorialSkip(mainStepRecord.tutorialMainStepName, tutorialStepManager.tutorialStepDataCurrent.stepIndex_Analytics);
            RALNEREX.PFLog.LogEvent.TutorialSkip(tutorialStepManager.tutorialStepDataCurrent.tutorialStepName, mainStepRecord.tutorialMainStepName);
        }



        Debug.LogWarning(" Skip Tutorial main step: " + (mainStepRecord != null ? mainStepRecord.tutorialMainStepName : "") + ", index: " + StepTutorialIndex + " ");
        if (MainStepTutorialCurrent < 9)
        {
            StopTutorial();
            MainStepTutorialCurrent++;
            ContinueTutorialOnStep(MainStepTutorialCurrent);
            // Set again because StopTutorial cleared it, so the next connection does not restart
            // the tutorial from the stored step.
            isStartTutorial = true;
            SGSceneManager.LoadLevel("scene_ui");
        }
        else
        {
            EndTutorial(true);
        }
    }

    void ClearEquipmentItemEquipped()
    {
        if (InventoryUI.Instance != null && InventoryUI.Instance.ListItemSlotEquip != null)
        {
            for (int i = 0; i < InventoryUI.Instance.ListItemSlotEquip.Count; i++)
            {
                InventoryUI.Instance.ListItemSlotEquip[i].ClearData();
            }
        }
    }

    void ClearAbilityItemEquipped()
    {
        if (InventoryUI.Instance != null && InventoryUI.Instance.ListAbilitySLotEquip != null)
        {
            for (int i = 0; i < InventoryUI.Instance.ListAbilitySLotEquip.Count; i++)
            {
                InventoryUI.Instance.ListAbilitySLotEquip[i].UnEquip();

            }
        }
    }

    /// <summary>
    /// Equipment and abilities come back from the snapshot. Characters are not snapshotted, so they
    /// are reset to the default character instead.
    /// </summary>
    void RevertAllItemEquipped()
    {
        if (SGPlayersManager.PlayerMe != null)
        {
            SGPlayersManager.PlayerMe.ItemsEquipped = listItemEquippedOrigin;
            SGPlayersManager.PlayerMe.AbilityEquipped = listAbilityEquippedOrigin;
            SGPlayersManager.PlayerMe.CharacterEquipped = new List<GeneralItemEquipped>();
            SGPlayersManager.PlayerMe.AddDefaultCharacter();
            if (TutorialHelperUI.instance != null)
            {
                TutorialHelperUI.instance.RefreshAllItemEquipped();
            }
            SGPlayersManager.PlayerMe.Nickname = userNameOrigin;


        }



    }

    /// <summary>
    /// False hides every fade. True shows only the element at index. For example, index 2 of 4
    /// turns on only element 2, while the default -1 or any out-of-range index hides all of them.
    /// </summary>
    void ActiveBGFaded(bool isActive, int index = -1)
    {
        if (!isActive)
        {
            for (int i = 0; i < BGFaded.Length; i++)
            {
                BGFaded[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < BGFaded.Length; i++)
            {
                if (i == index)
                    BGFaded[i].SetActive(true);
                else
                    BGFaded[i].SetActive(false);
            }
        }
    }




    void PlayArrowAnimByIndex(TutorialArrowAnim index)
    {
    }

    /// <summary>
    /// Fetches the account once. A payload with at least one character counts as real data, and
    /// both snapshots are taken. Zero characters or an error loads the tutorial's custom player
    /// data instead and takes only the equipment snapshot, so RevertUserProfileDataOrigin stays a
    /// no-op.
    /// </summary>
    public void LoadPlayerMeDataReal()
    {
        if (!isLoadPlayerMeDataReal)
        {
            PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest
            {
                InfoRequestParameters = PFAuthManager.loginInfoRequestParams
            },
            res =>
            {
                SGPlayersManager.PlayerMe.ClearAllData();
                SGPlayersManager.PlayerMe.GetPlayerCombinedInfo(res.InfoResultPayload);
                if (SGPlayersManager.PlayerMe.Inventory.listCharacters.Count > 0)
                {
                    Debug.Log("Get PlayerMe Data Success");
                    isLoadPlayerMeDataReal = true;
                    if (!isSaveItemEquipped)
                    {
                        SaveListEquippedOrigin();
                    }
                    if (!isSaveUserDataOrigin)
                    {
                        SaveUserProfileDataOrigin();
                    }
                }
                else
                {
                    Debug.LogError("Get PlayerMe Data Fail");
                    SGPlayersManager.PlayerMe.ClearAllData();
                    Singleton<TutorialPlayerDataManager>.Instance.LoadCustomDataPlayerMeTutorial();
                    if (!isSaveItemEquipped)
                    {
                        SaveListEquippedOrigin();
                    }
                }


            },
            err =>
            {
                Debug.LogError("Get PlayerMe Data Fail");
                SGPlayersManager.PlayerMe.ClearAllData();
                Singleton<TutorialPlayerDataManager>.Instance.LoadCustomDataPlayerMeTutorial();
                if (!isSaveItemEquipped)
                {
                    SaveListEquippedOrigin();
                }
            });
        }

    }

    /// <summary>
    /// Paired with DecreaseCanvasOrder: 501 while a popup is shown and 499 after it hides.
    /// EndTutorial and StopTutorial also reset the value to 499.
    /// </summary>
    public void IncreaseCanvasOrder()
    {
        if (isTutorial)
            tutorialCanvas.sortingOrder = 501;
    }


    public void DecreaseCanvasOrder()
    {
        if (isTutorial)
            tutorialCanvas.sortingOrder = 499;
    }

    public void ShowPanelLoading()
    {
        PanelLoadingObj.SetActive(true);
    }

    public void HidePanelLoading()
    {
        PanelLoadingObj.SetActive(false);
    }

    void DisableUIMessageBox(UIMessageBox msgBox)
    {
        if (isTutorial)
            msgBox.Hide();
    }

    void DisableUIManagerLoading()
    {
        if (isTutorial)
            UIManager.HideLoading();
    }

    /// <summary>
    /// Used when no server data is available. The tutorial player data is loaded and snapshotted
    /// only if no equipment snapshot exists yet.
    /// </summary>
    public void LoadCustomPlayerMeDataOnDisconnected()
    {
        if (!isSaveItemEquipped)
        {
            SGPlayersManager.PlayerMe.ClearAllData();
            Singleton<TutorialPlayerDataManager>.Instance.LoadCustomDataPlayerMeTutorial();
            SaveListEquippedOrigin();
        }
    }

    /// <summary>
    /// Records the profile numbers so that RevertUserProfileDataOrigin can restore them after the
    /// tutorial has changed them.
    /// </summary>
    void SaveUserProfileDataOrigin()
    {
        goldOrigin = SGPlayersManager.PlayerMe.Property.Gold;
        gemOrigin = SGPlayersManager.PlayerMe.Property.Gem;
        levelOrigin = SGPlayersManager.PlayerMe.Level;
        expOrigin = SGPlayersManager.PlayerMe.Property.Exp;
        rankPointOrigin = SGPlayersManager.PlayerMe.RankPoint;
        isSaveUserDataOrigin = true;
    }

    void RevertUserProfileDataOrigin()
    {
        if (!isSaveUserDataOrigin)
            return;
        SGPlayersManager.PlayerMe.Property.Gold = goldOrigin;
        SGPlayersManager.PlayerMe.Property.Gem = gemOrigin;
        SGPlayersManager.PlayerMe.Level = levelOrigin;
        SGPlayersManager.PlayerMe.Property.Exp = expOrigin;
        SGPlayersManager.PlayerMe.RankPoint = rankPointOrigin;
    }

    /// <summary>
    /// Reloads the account with a loading overlay. Unlike LoadPlayerMeDataReal it does not clear
    /// PlayerMe first. An account with no characters is treated as a failure and forces a new
    /// login.
    /// </summary>
    public void GetPlayerData()
    {
        UIManager.ShowLoading();
        PlayFabClientAPI.GetPlayerCombinedInfo(new GetPlayerCombinedInfoRequest
        {
            InfoRequestParameters = PFAuthManager.loginInfoRequestParams
        },
          res =>
          {
              UIManager.HideLoading();
              SGPlayersManager.PlayerMe.GetPlayerCombinedInfo(res.InfoResultPayload);
              if (SGPlayersManager.PlayerMe.Inventory.listCharacters.Count <= 0)
              {
                  RequireLoginAgain();
              }
          },
          error =>
          {
              UIManager.HideLoading();
              Debug.LogError("Get Player Data Failed");
              RequireLoginAgain();
          });
    }

    /// <summary>
    /// Disconnects if the network singleton exists, then shows the message. The callback loads
    /// scene_login and returns true.
    /// </summary>
    private void RequireLoginAgain()
    {
        if (ManualSingletonMono<SGUNet>.Instance != null)
        {
            ManualSingletonMono<SGUNet>.Instance.ManualDisconnect();
        }
        UIManager.ShowMessage("Network error!\nPlease login again.",
            (result) =>
            {
                SGSceneManager.LoadLevel("scene_login");
                return true;
            });
    }

    void OnFirstObjectInteract(GameObject firstObjectInteract)
    {
        // The event name is tutorial_ followed by the GameObject's name.
        ADAnalytic.FirstInteraction("tutorial_" + firstObjectInteract.name);
    }

    #endregion
}
