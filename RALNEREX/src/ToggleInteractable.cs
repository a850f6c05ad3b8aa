/*
 * Ties a Toggle's interactable state to an optional overlay image shown while it is disabled. The
 * Toggle is fetched only in Awake, so IsActive works only after Awake. After each set, the overlay
 * follows the state the Toggle actually reports.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class ToggleInteractable : MonoBehaviour
{
    public Image imgDisable;
    bool isInteractable;
    Toggle thisToggle;

    public bool IsActive
    {
        get
        {
            return thisToggle.interactable;
        }
        set
        {
            thisToggle.interactable = value;
            if (imgDisable != null)
                imgDisable.gameObject.SetActive(!thisToggle.interactable);
        }
    }

    void Awake()
    {
        thisToggle = GetComponent<Toggle>();
    }

}
