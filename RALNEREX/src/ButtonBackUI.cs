/*
 * Lets Return or Escape press the most recently enabled back button. Each instance adds itself to
 * the shared static list when enabled and removes itself when disabled, so the last entry is the
 * newest one shown. Every instance polls the keys in Update. Nothing fires while
 * TutorialController.instance has isTutorial set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ButtonBackUI : MonoBehaviour
{
    public static List<ButtonBackUI> ListButtonCurrent = new List<ButtonBackUI>();
    public UnityEngine.UI.Button btn;
    // Frame in which a back key was last handled, so one press fires one button.
    private static int lastHandledFrame = -1;


    void Awake()
    {
        if(btn == null)
        {
            btn = GetComponent<Button>();
        }
        // Mode None stops arrow-key navigation from selecting this button.
        if (btn.navigation.mode != Navigation.Mode.None)
        {
            Navigation navi = new Navigation();
            navi.mode = Navigation.Mode.None;
            btn.navigation = navi;
        }
    }
    private void OnEnable()
    {
        ListButtonCurrent.Add(this);
    }

    private void OnDisable()
    {
        for (int i = 0; i < ListButtonCurrent.Count; i++)
        {
            if (ListButtonCurrent[i] == this)
            {
                ListButtonCurrent.RemoveAt(i);
                break;
            }
        }
    }


    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Escape))
        {
            if (TutorialController.instance != null && TutorialController.instance.isTutorial)
            {
                return;
            }
            // Every live instance runs this check. The shared frame stamp lets only the first one
            // in a frame invoke the top button; without it, the same button would fire once per
            // instance.
            if (ListButtonCurrent.Count > 0 && lastHandledFrame != Time.frameCount)
            {
                lastHandledFrame = Time.frameCount;
                ListButtonCurrent[ListButtonCurrent.Count - 1].btn.onClick.Invoke();
            }
        }
    }
}
