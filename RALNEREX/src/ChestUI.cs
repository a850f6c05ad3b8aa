/*
 * Drives one chest slot in the UI, showing it as empty, counting down, or ready to open. A
 * countdown starts from a number of seconds or from a time string measured against
 * GlobalTimer.timeServer. It is stored in the shared GlobalTimer.timeOpenChestRemaining, and
 * TimeOpenCountdown is subscribed to that timer's change event. When the count reaches zero the
 * slot switches to its chest animation and unsubscribes. A tap opens the info popup while the
 * chest is locked or still counting down. Once it is open and done, a tap sends an open request
 * and, on success, empties the slot and shows the rewards popup.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using RALNEREX.UnityNetwork;
using Spine.Unity;

public class ChestUI : MonoBehaviour {
	[Header("UI Components")]
	public Button		Btn;
	public Image		icon;
	public Text 		lbTimeOpenRemaining;
	public GameObject 	countdownObject;
	public GameObject 	openGameObject;
	public GameObject 	emptyGameObject;
	public SkeletonGraphic spineAnim;

	[HideInInspector][Header("Fields")]
	public ChestType	chestType;
	[HideInInspector]
	public string		chestId;
	[HideInInspector]
	public int			chestKey; 
	[HideInInspector]
	public int 			timeRemaining;
	[HideInInspector]
	public int			chestRank;
	private bool 		isEmpty;
	private bool		isOpen;

	/// <summary>
	/// Setting this swaps the empty placeholder and the chest icon so exactly one of them is
	/// active.
	/// </summary>
	public bool IsEmpty {
		get { return isEmpty; }
		set 
		{
			isEmpty = value;

			emptyGameObject?.SetActive(isEmpty);

			icon?.gameObject.SetActive(!isEmpty);
		}
	}

	public bool IsOpen {
		get { return isOpen; }
		set { isOpen = value; }
	}
		
	/// <summary>
	/// Starts the countdown from a count in seconds; for example, 90 gives a label built from 90
	/// seconds and a shared timer value of 90.
	/// </summary>
	public void SetTimeOpenRemaining(int totalSec)
	{
		timeRemaining = totalSec;
		lbTimeOpenRemaining.text = Utils.GetStringTimeByTotalSeconds(totalSec);
		GlobalTimer.timeOpenChestRemaining = timeRemaining;


		// Removing the handler before adding it keeps repeated calls from subscribing twice, which
		// would run TimeOpenCountdown more than once per tick.
		GlobalTimer.timeOpenChestRemainingChanged -= TimeOpenCountdown;
		GlobalTimer.timeOpenChestRemainingChanged += TimeOpenCountdown;

		// Called directly so the countdown object and open state are correct at once; a value of 0
		// or less ends the countdown here without waiting for a tick.
		TimeOpenCountdown(this.timeRemaining);

	}

	/// <summary>
	/// Same as the seconds overload, except that the remaining time comes from the gap between the
	/// given time string and GlobalTimer.timeServer.
	/// </summary>
	public void SetTimeOpenRemaining(string timeOpen)
	{
		timeRemaining = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, timeOpen);
		lbTimeOpenRemaining.text = Utils.GetStringTimeByTotalSeconds(timeRemaining);
		GlobalTimer.timeOpenChestRemaining = timeRemaining;

		GlobalTimer.timeOpenChestRemainingChanged -= TimeOpenCountdown;
		GlobalTimer.timeOpenChestRemainingChanged += TimeOpenCountdown;

		TimeOpenCountdown(this.timeRemaining);
	}

	// Use this for initialization
	void Start () {
		if (Btn == null)
		{
			Btn = gameObject.GetComponent<Button> ();
		}

		Btn.onClick.AddListener (() => {
			OpenChestInfo ();
		});
	}

	/// <summary>
	/// The event is reached through the GlobalTimer type, so it would keep calling this slot after
	/// destruction unless the handler is removed here.
	/// </summary>
	void OnDestroy() {


		GlobalTimer.timeOpenChestRemainingChanged -= TimeOpenCountdown;
	}

	/// <summary>
	/// The tap sound plays even on an empty slot. The request is sent only when the chest is open
	/// and its time has run out. Only a Completed state is handled, so other states produce no
	/// message.
	/// </summary>
	public void OpenChestInfo()
	{
		SfxController.Sound.MenuBtnTap();

		if (isEmpty)
			return;
		
		if (!isOpen || timeRemaining > 0) {
			//Show Popup to Speed up Time Open
			ChestInfoParam info = new ChestInfoParam();
			info.slotChestUI = this;
			info.chestType = chestType;
			info.chestRank = chestRank;
			UIManager.ShowDialog(UIDialogName.PopupChestInfo, info);
		} else {
			Debug.LogWarning("OpenChestRequest ne");
			ManualSingletonMono<SGUNet>.Instance.Request<OpenChestResponse>(new OpenChestRequest
				(chestType, OpenChestType.INVENTORY, chestKey, true), (res, state, _) => 
				{
					if (state == SGURequestUnit.State.Completed)
					{
						if (res.ErrorCode == ErrorCode.OK)
						{
							// The slot is emptied on any OK reply; the rewards popup appears only
							// when rewardContent is present.
							SetEmptySlot();
							if (res.rewardContent != null)
							{
								ChestRewardInfo rewardInfo = new ChestRewardInfo();
								rewardInfo.goldReward = res.rewardContent.goldReward;
								rewardInfo.items = res.rewardContent.itemsReward;
								rewardInfo.itemsRewardExp = res.rewardContent.itemsExp;
								rewardInfo.chestType = chestType;

								UIManager.ShowDialog(UIDialogName.PopupOpenChest,rewardInfo);
							}
						}
						else
						{
							UIManager.ShowMessage("Open Chest Error: ErrorCode = " + (int)res.ErrorCode);
						}
					}
				}, timeOut : 10f);
		}
	}

	/// <summary>
	/// Handles each timer tick. The label and the countdown object follow the value, and at 0 or
	/// below the slot shows its animation and stops listening.
	/// </summary>
	void TimeOpenCountdown(int _timeRemaining)
	{
		lbTimeOpenRemaining.text = Utils.GetStringTimeByTotalSeconds(_timeRemaining);
		timeRemaining = _timeRemaining;

		//Countdown
		countdownObject.SetActive(_timeRemaining>0);

		//CountDown Over
		if (_timeRemaining <= 0) 
		{
			this.SetOpenAnimState();

			this.openGameObject.SetActive(this.isOpen);

			GlobalTimer.timeOpenChestRemainingChanged -= TimeOpenCountdown;
		}

	}

	public void SetEmptySlot()
	{
		IsEmpty = true;
		chestId = string.Empty;
		countdownObject.SetActive(false);
		openGameObject.SetActive(false);
		spineAnim.gameObject.SetActive(false);

		GlobalTimer.timeOpenChestRemainingChanged -= TimeOpenCountdown;
	}

	/// <summary>
	/// The skeleton asset is chosen by chestType. Toggling enabled off and on after the swap runs
	/// the component's OnDisable and OnEnable with the new asset.
	/// </summary>
	public void SetOpenAnimState()
	{
		spineAnim.skeletonDataAsset = SGResourceManager.GetSpineChestAnim(chestType);
        spineAnim.enabled = false;
        spineAnim.enabled = true;

		spineAnim.gameObject.SetActive(true);
		icon.gameObject.SetActive (false);
	}

}
