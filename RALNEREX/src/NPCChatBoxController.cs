/*
 * Runs an NPC dialogue box over a slice of listKeyStringID. StartNPCStep records the start index
 * and the number of lines, loads the avatar and sets Animator bools for a left or right entrance.
 * Each ShowNextContent, also reached through the next button, shows the localized text for the
 * current key and pops the box in with a DOTween scale that re-enables the button. It then
 * advances the slice, and once no lines remain it hides the box and plays the matching exit.
 * CompleteStep is raised only through OnCompleteStep.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;

public class NPCChatBoxController : MonoBehaviour
{
    public Action CompleteStep;

    public Image npcAvatar;

    public Animator chatBoxAnim;

    public GameObject imageChatBox;

    public Text textChatBox;

    public List<string> listKeyStringID;

    private int indexKeyStringID;

    private int lengthKeyStringID;

    public Button btnNextChatBox;

    private NPCAnim npcAnim;

    public void SetContent(string keyStringID)
    {
        // Keys are looked up through I2 Localization, so the list holds translation keys rather
        // than display text.
        textChatBox.text = LocalizationManager.GetTranslation(keyStringID);
    }

    /// <summary>
    /// Example: index 3 and length 2 make the next two calls show keys 3 and 4, and the third call
    /// runs the exit instead. No text is shown here; the first line needs a ShowNextContent call.
    /// </summary>
    public void StartNPCStep(int indexKeyStringID, int lengthKeyStringID, string npcIcon, NPCAnim npcAnim)
    {
        this.indexKeyStringID = indexKeyStringID;
        this.lengthKeyStringID = lengthKeyStringID;
        this.npcAnim = npcAnim;
        LoadNpcIcon(npcIcon);
        ShowEffectStartChatBox();
    }

    public void ShowNextContent()
    {
        // The remaining count, not the list size, decides when the dialogue ends, so the start
        // index plus the length must stay within listKeyStringID.
        if (lengthKeyStringID > 0)
        {
            SetContent(listKeyStringID[indexKeyStringID]);
            if (!imageChatBox.activeInHierarchy)
            {
                imageChatBox.SetActive(true);
            }
            ShowEffectChatBoxContent();
            indexKeyStringID++;
            lengthKeyStringID--;
        }
        else
        {
            ShowEffectEndChatBox();
        }
    }

    public void ShowEffectStartChatBox()
    {
        // NPCAnim values other than Right and Left play no entrance animation.
        switch(npcAnim)
        {
            case NPCAnim.Right:
                StartNpcRightAnim();
                break;
            case NPCAnim.Left:
                StartNpcLeftAnim();
                break;
        }           
    }

    public void ShowEffectEndChatBox()
    {
        if (imageChatBox.activeInHierarchy)
        {
            imageChatBox.SetActive(false);
        }
        // The box is hidden first, then the exit animation matching the side stored in
        // StartNPCStep is played.
        switch (npcAnim)
        {
            case NPCAnim.Right:
                EndNpcRightAnim();
                break;
            case NPCAnim.Left:
                EndNpcLeftAnim();
                break;
        }
    }

    public void ShowEffectChatBoxContent()
    {
        // Resets to half scale on each line so every new line replays the 0.2 second pop to full
        // size.
        imageChatBox.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        imageChatBox.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
        {
            // The button becomes usable only when the tween completes.
            btnNextChatBox.interactable = true;
        });
    }

    public void OnClickNextText()
    {
        SfxController.Sound.MenuBtnTap();
        ShowNextContent();
    }

    public void OnCompleteStep()
    {
        if (CompleteStep != null)
        {
            CompleteStep();
        }
    }

    private void LoadNpcIcon(string iconName)
    {
        npcAvatar.sprite = SGResourceManager.GetCommonIcon(iconName);
    }

    private void StartNpcRightAnim()
    {
        // Each side's start and end bools are always set as an opposite pair, so the Animator sees
        // only one of them true at a time.
        chatBoxAnim.SetBool("isStartRight", true);
        chatBoxAnim.SetBool("isEndRight", false);
    }

    private void EndNpcRightAnim()
    {
        chatBoxAnim.SetBool("isStartRight", false);
        chatBoxAnim.SetBool("isEndRight", true);
    }

    private void StartNpcLeftAnim()
    {
        chatBoxAnim.SetBool("isStartLeft", true);
        chatBoxAnim.SetBool("isEndLeft", false);
    }

    private void EndNpcLeftAnim()
    {
        chatBoxAnim.SetBool("isStartLeft", false);
        chatBoxAnim.SetBool("isEndLeft", true);
    }
}
