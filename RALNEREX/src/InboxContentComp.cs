/*
 * One inbox entry's text with a delete button. Deleting removes the entry by id from the local
 * player's inbox, notifies a listener with that id and hides the entry. Hiding it plays the cancel
 * sound through OnDisable.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class InboxContentComp : MonoBehaviour
{
    public Text lbTitle;

    public Text lbContent;

    public GameObject btnDelete;

    [HideInInspector]
    public int id;

    public Action<int> OnDeleteInbox;

    public void OnClickedDelete()
    {
        SfxController.Sound.MenuBtnTap();
        // A null inbox list only logs an error; the listener is still notified and the entry is
        // still hidden.
        if (SGPlayersManager.PlayerMe.inbox.listInboxes != null)
        {
            SGPlayersManager.PlayerMe.RemoveInboxById(id);
        }
        else
        {
            Debug.LogError("Inbox NULL???");
        }
        if (OnDeleteInbox != null)
        {
            OnDeleteInbox(id);
        }
        base.gameObject.SetActive(value: false);
    }

    public void OnClickedClose()
    {
        SfxController.Sound.BtnCancel();
    }

    /// <summary>
    /// Plays on every disable, including the SetActive(false) after a delete.
    /// </summary>
    private void OnDisable()
    {
        SfxController.Sound.BtnCancel();
    }
}
