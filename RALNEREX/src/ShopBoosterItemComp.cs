/*
 * Shop booster cell that opens the booster info dialog on click and shows a per-second expiry
 * countdown. Show records the duration and start time and starts the countdown. OnDisable stops
 * the coroutine, and OnEnable restarts it with the time left, so the countdown resumes at the
 * right point after the cell is hidden and shown again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopBoosterItemComp : MonoBehaviour
{
    public Text lbTitle;
    public Text lbPriceGold;
    public Text lbPriceGem;
    public Text lbReward;
    public Text lbTimeExpired;
    public CanvasGroup can_TimeExpired;
    public Image img_IconTime;
    public Image icon;
    [HideInInspector] public string itemId;
    [HideInInspector] public int goldPrice;
    [HideInInspector] public int gemPrice;

    /// <summary>
    /// infoParam is static, so every booster cell shares and overwrites one object; the dialog
    /// receives whichever cell was clicked last.
    /// </summary>
    private static BoosterInfoParam infoParam;
    private Coroutine countdownCoroutine;
    private DateTime lastTimeDisplay;
    private int lastDuration;

    public void OnClickedItem() {
        SfxController.Sound.MenuBtnTap();
        if (infoParam == null) infoParam = new BoosterInfoParam();
        infoParam.itemId = itemId;
        infoParam.gemPrice = gemPrice;
        infoParam.goldPrice = goldPrice;
        infoParam.itemCompRef = this;
        
        UIManager.ShowDialog(UIDialogName.PopupBoosterInfo, infoParam);
    }

    private void Start() {
        Color _boosterType = Color.cyan;
        ColorUtility.TryParseHtmlString("#9bffb3", out _boosterType);
        lbTimeExpired.color = img_IconTime.color = _boosterType;
    }

    private void OnEnable()
    {
        // Subtracts the elapsed time from the last shown duration. For example, 120 seconds shown,
        // then 30 seconds disabled, resumes at 90.
        int d = lastDuration - (int)(DateTime.Now - lastTimeDisplay).TotalSeconds;
        Show(d);
    }

    private void OnDisable()
    {
        if (countdownCoroutine != null)
        {
            StopCoroutine(countdownCoroutine);
        }
    }

    public void Show(int timeRemaining)
    {
        gameObject.SetActive(true);
        can_TimeExpired.alpha = timeRemaining > 0 ? 1 : 0;
        // A zero or negative value hides the timer and leaves the earlier lastDuration and
        // lastTimeDisplay unchanged.
        if (timeRemaining <= 0) return;
        lastDuration = timeRemaining;
        lastTimeDisplay = DateTime.Now;
        if (countdownCoroutine != null) StopCoroutine(countdownCoroutine);
        countdownCoroutine = StartCoroutine(CountdownIEnumerator(timeRemaining));
    }

    private System.Collections.IEnumerator CountdownIEnumerator(int duration)
    {
        // The clock icon starts at a random multiple of 90 degrees and turns 90 degrees each
        // second. When the loop ends, the timer group is hidden.
        img_IconTime.rectTransform.Rotate(img_IconTime.rectTransform.forward, UnityEngine.Random.Range(0, 4) * 90);
        int interval = 1;
        WaitForSeconds waitNext = new WaitForSeconds(interval);
        while (duration > 0)
        {
            lbTimeExpired.text = Utils.GetStringTimeByTotalSeconds(duration);
            yield return waitNext;
            img_IconTime.rectTransform.Rotate(img_IconTime.rectTransform.forward, -90f);
            duration -= interval;
        }
        can_TimeExpired.alpha = 0;
    }
}
