/*
 * Keeps a first-in, first-out queue of strings and one Text. The Text's active state means a
 * message is showing. Update counts down with unscaled time, so messages expire even while the
 * game is paused, and ShowNext shows the next message or hides the text when the queue is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The alert bar under UIManager: messages queue up and show one at a time, each for
/// showDuration seconds of real time.
/// </summary>
public class UINotification : MonoBehaviour
{
    public enum NotificationType
    {
        System
    }

    public Text textAlert;
    public float showDuration = 3f;

    private readonly Queue<string> messages = new Queue<string>();
    private float timeLeft;

    private void Awake()
    {
        textAlert.gameObject.SetActive(false);
    }

    private void Update()
    {
        if (!textAlert.gameObject.activeSelf)
            return;
        timeLeft -= Time.unscaledDeltaTime;
        if (timeLeft <= 0)
            ShowNext();
    }

    public void AddMessage(string text, NotificationType type)
    {
        Debug.Log("[" + type + "] " + text);
        messages.Enqueue(text);
        // When a message is already showing, the new one waits its turn in the queue.
        if (!textAlert.gameObject.activeSelf)
            ShowNext();
    }

    public void HideAllAlert()
    {
        // Queued messages are dropped too, not only the one showing.
        messages.Clear();
        timeLeft = 0;
        textAlert.gameObject.SetActive(false);
    }

    private void ShowNext()
    {
        if (messages.Count == 0)
        {
            textAlert.gameObject.SetActive(false);
            return;
        }
        textAlert.text = messages.Dequeue();
        timeLeft = showDuration;
        textAlert.gameObject.SetActive(true);
    }
}
