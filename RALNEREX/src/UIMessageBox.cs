/*
 * Shows modal message boxes with up to three buttons and keeps pending messages on a shared stack
 * in a static list. The Show overloads push an item, dropping the oldest once three are queued,
 * and display it. A button press passes that button's result to the top item's callback, which can
 * keep the box open by returning false. An accepted press pops the top item and redisplays the
 * next one, or hides the panel when none remain. Escape goes to the rightmost visible button, and
 * the static isShown flag tracks whether a box is up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageBox : MonoBehaviour
{
    /// <summary>
    /// Raised from the private Show each time an item is displayed, with this instance as the
    /// argument.
    /// </summary>
    public static System.Action<UIMessageBox> OnShowPopup = null;

    /// <summary>
    /// One button slot: its transform, its label and the result it reports when pressed.
    /// </summary>
    public class DialogBtnControl
    {
        public Transform tranformBtn;
        public Text text;
        public MessageBox.DialogResult result;

        public DialogBtnControl(Transform _tran, Text _labelText)
        {
            tranformBtn = _tran;
            text = _labelText;
        }
        /// <summary>
        /// Hides the slot and clears its result and label, so only the slots set up for the next
        /// message are visible.
        /// </summary>
        public void Reset()
        {
            result = MessageBox.DialogResult.None;
            text.text = string.Empty;
            tranformBtn.gameObject.SetActive(false);
        }
        /// <summary>
        /// Shows the slot and sets its result, but leaves the label text as it is.
        /// </summary>
        public void SetInfomation(MessageBox.DialogResult _result, int _textId)
        {
            tranformBtn.gameObject.SetActive(true);
            result = _result;
        }
		public void SetInfomation(MessageBox.DialogResult _result, string _text)
		{
			tranformBtn.gameObject.SetActive(true);
			result = _result;
			text.text = _text;
		}
    }
    public GameObject guiControlLocation;
    public Text contentMessage;
    public Text captionText;

    private DialogBtnControl[] btnDialog = new DialogBtnControl[3];

    /// <summary>
    /// Static, so all instances share one stack. The last entry is the message on screen.
    /// </summary>
    private static List<MessageBox.MessageItem> items = new List<MessageBox.MessageItem>();

    public static bool isShown = false;

    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(0f, 0f, 0f);
        guiControlLocation.SetActive(false);

        // Expects Buttons/Btn01 to Btn03 under guiControlLocation, each with its label Text as the
        // first child. Slot i maps to Btn0(i+1).
        for (int i = 0; i < 3; i++)
        {
            Transform tranform = guiControlLocation.transform.Find("Buttons").Find("Btn0" + (i + 1).ToString());
            Text TextDictionary = tranform.GetChild(0).GetComponent<Text>();
            btnDialog[i] = new DialogBtnControl(tranform, TextDictionary);
            btnDialog[i].Reset();
        }
        
        // Removing before adding keeps a single subscription even if Start runs again. OnDestroy
        // removes it so the static event holds no destroyed instance.
        UIManager.OnEscapePressed -= OnEscapePressed;
        UIManager.OnEscapePressed += OnEscapePressed;
    }

    private void OnDestroy()
    {
        UIManager.OnEscapePressed -= OnEscapePressed;
    }

    public GameObject GetButton(int idx)
    {
        return btnDialog[idx].tranformBtn.gameObject;
    }

    /// <summary>
    /// Picks the highest visible slot: with OKCancel, escape chooses Cancel, and with OK alone it
    /// chooses Ok. While the panel is hidden no button is active in the hierarchy, so nothing
    /// happens.
    /// </summary>
    public void OnEscapePressed()
    {
        if (btnDialog[2].tranformBtn.gameObject.activeInHierarchy)
        {
            OnBtnClick(2);
        }
        else if (btnDialog[1].tranformBtn.gameObject.activeInHierarchy)
        {
            OnBtnClick(1);
        }
        else if (btnDialog[0].tranformBtn.gameObject.activeInHierarchy)
        {
            OnBtnClick(0);
        }
    }

	public void OnClickedByName(string name)
	{
		switch (name)
		{
			case "Btn01":
				SfxController.Sound.MenuBtnTap();
				OnBtnClick(0);
				break;
			case "Btn02":
				SfxController.Sound.BtnConfirm();
				OnBtnClick(1);
				break;
			case "Btn03":
				SfxController.Sound.BtnCancel();
				OnBtnClick(2);
				break;
			case "Btn04":
				SfxController.Sound.MenuBtnTap();
				OnBtnClick(3);
				break;
		}
	}

    /// <summary>
    /// Requires a non-empty stack. A callback that returns false leaves the message open and still
    /// queued.
    /// </summary>
    public void OnBtnClick(int i)
    {	
		bool click = true;
		if (items[items.Count - 1].callback != null)
        {
			click = items[items.Count - 1].callback(btnDialog[i].result);
        }
		if (!click)
			return;
		
        items.RemoveAt(items.Count - 1);

        // After the pop, the next message down is shown again, so stacked boxes are answered
        // newest first.
        if (click && !CheckShowMessageDialog())
		{
			this.Hide();
		}
    }

    public bool CheckShowMessageDialog()
    {
        if (items.Count > 0)
        {
            MessageBox.MessageItem item = items[items.Count - 1];
            Show(item);
            return true;
        }

        return false;
    }
    #region Show()
    private void ResetMessageState()
    {
        for (int i = 0; i < 3; i++)
        {
            btnDialog[i].Reset();
        }
    }

    private void SetupDisplayButtons(MessageBox.MessageItem item)
    {
        ResetMessageState();

        // Slot 1 is the middle button and every listed layout uses it. Slot 0 appears only in the
        // three-button layouts and the default case.
        switch (item.buttons)
        {
            case MessageBox.Buttons.OK:
                btnDialog[1].SetInfomation(MessageBox.DialogResult.Ok, "Ok");
                break;
            case MessageBox.Buttons.OKCancel:
                btnDialog[1].SetInfomation(MessageBox.DialogResult.Ok, "Ok");
                btnDialog[2].SetInfomation(MessageBox.DialogResult.Cancel, "Cancel");
                break;
            case MessageBox.Buttons.AbortRetryIgnore:
                btnDialog[0].SetInfomation(MessageBox.DialogResult.Abort, "Abort");
                btnDialog[1].SetInfomation(MessageBox.DialogResult.Retry, "Retry");
                btnDialog[2].SetInfomation(MessageBox.DialogResult.Ignore, "Ignore");
                break;
            case MessageBox.Buttons.YesNoCancel:
                btnDialog[0].SetInfomation(MessageBox.DialogResult.Yes, "Yes");
                btnDialog[1].SetInfomation(MessageBox.DialogResult.No, "No");
                btnDialog[2].SetInfomation(MessageBox.DialogResult.Cancel, "Cancel");
                break;
            case MessageBox.Buttons.YesNo:
                btnDialog[1].SetInfomation(MessageBox.DialogResult.Yes, "Yes");
                btnDialog[2].SetInfomation(MessageBox.DialogResult.No, "No");
                break;
            case MessageBox.Buttons.RetryCancel:
                btnDialog[1].SetInfomation(MessageBox.DialogResult.Retry, "Retry");
                btnDialog[2].SetInfomation(MessageBox.DialogResult.Cancel, "Cancel");
                break;
            default:
                btnDialog[0].SetInfomation(MessageBox.DialogResult.None, 37);
                break;
        }
    }

    public void Show(MessageBox.Callback callback, string message, string caption, MessageBox.Buttons buttons, MessageBox.DefaultButton defaultButton)
    {
        isShown = true;
        MessageBox.MessageItem item = new MessageBox.MessageItem
        {
            caption = caption,
            buttons = buttons,
            defaultButton = defaultButton,
            callback = callback
        };
        item.message = message;
        // Keeps at most three messages queued: with three pending, the oldest is dropped before
        // the new one is added.
        if (items.Count > 2)
        {
            items.RemoveAt(0);
        }
        items.Add(item);
        Show(item);
    }

    /// <summary>
    /// Queues the item like the other overload, but displays it directly without raising
    /// OnShowPopup.
    /// </summary>
    public void Show(MessageBox.Callback callback, string message, string caption,string message_support,int fontSize,Sprite spt, MessageBox.Buttons buttons, MessageBox.DefaultButton defaultButton)
    {
        isShown = true;
        MessageBox.MessageItem item = new MessageBox.MessageItem
        {
            caption = caption,
            buttons = buttons,
            defaultButton = defaultButton,
            callback = callback
        };
        item.message = message;
        if (items.Count > 2)
        {
            items.RemoveAt(0);
        }
        items.Add(item);
        
        guiControlLocation.SetActive(true);

        SetupDisplayButtons(item);

        contentMessage.text = item.message;
        captionText.text = item.caption;

        guiControlLocation.transform.localPosition = new Vector3(0, 0, 0);

        guiControlLocation.transform.Find("Buttons").Find("Btn01").GetComponent<Button>().Select();
    }

    private void Show(MessageBox.MessageItem item)
	{
		// A null item is ignored and leaves isShown unchanged.
		if(item== null)
			return;
		
		isShown = true;
        guiControlLocation.SetActive(true);

        SetupDisplayButtons(item);

        contentMessage.text = item.message;
        captionText.text = item.caption;

        guiControlLocation.transform.localPosition = new Vector3(0, 0, 0);

        // auto focus on button
        guiControlLocation.transform.Find("Buttons").Find("Btn01").GetComponent<Button>().Select();

        if(OnShowPopup != null)
            OnShowPopup(this);
    }

    public void Hide()
    {
        // isShown stays true until the end of the current frame, so code that checks it later in
        // the same frame still sees a box as shown.
        StartCoroutine(TurnIsShownOff());
        guiControlLocation.SetActive(false);
    }
    private IEnumerator TurnIsShownOff()
    {
        yield return new WaitForEndOfFrame();
        isShown = false;
    }
    #endregion
}
