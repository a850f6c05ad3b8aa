/*
 * Static helpers that start and stop replay recording and prepare game objects for it. Each Add
 * method attaches the given replay behaviour and a ReplayObject only when each is missing, so
 * calling it again on the same object adds no duplicates.
 */
using UltimateReplay;
using UnityEngine;

public class ADReplayObserver : object
{
    public static void BeginRecording()
    {
        ReplayManager.BeginRecording(true);
    }

    public static void StopRecording()
    {
        ReplayManager.StopRecording();
    }

    public static void AddReplayCharacter(BaseCharacter go)
    {
        if (go.GetComponent<ReplayCharacterBehaviour>() == null)
        {
            go.gameObject.AddComponent<ReplayCharacterBehaviour>();
        }
        if (go.GetComponent<ReplayObject>() == null)
        {
            // The ReplayObject is added after the behaviour so that RefreshObservedComponents, run
            // once on creation, can pick up the behaviour just attached.
            go.gameObject.AddComponent<ReplayObject>().RefreshObservedComponents();
        }
    }

    public static void AddReplayTransform(GameObject go)
    {
        if (go.GetComponent<ReplayTransform>() == null)
        {
            go.AddComponent<ReplayTransform>();
        }

        if (go.GetComponent<ReplayObject>() == null)
        {
            go.AddComponent<ReplayObject>().RefreshObservedComponents();
        }
    }

    public static void AddReplayGameCtrl(GameObject go)
    {
        if (go.GetComponent<ReplayGameCtrl>() == null)
        {
            go.AddComponent<ReplayGameCtrl>();
        }

        if (go.GetComponent<ReplayObject>() == null)
        {
            go.AddComponent<ReplayObject>().RefreshObservedComponents();
        }
    }
}
