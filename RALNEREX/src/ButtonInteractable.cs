/*
 * Puts a sibling Button behind one IsActive flag, fetching the Button lazily so the property works
 * even before Awake. Setting the flag changes interactable only when useInteractable is on, but
 * imgDisable is shown for false either way. The getter always reads the Button, so it can differ
 * from the last value set.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonInteractable : MonoBehaviour
{
    public Image imgDisable;
    [SerializeField] private bool useInteractable = true;


    Button thisButton;

    public bool IsActive
    {
        get
        {
            if (thisButton == null)
            {
                thisButton = GetComponent<Button>();
            }
            return thisButton.interactable;
        }
        set
        {
            if (thisButton == null)
            {
                thisButton = GetComponent<Button>();
            }
            if (useInteractable)
            {
                thisButton.interactable = value;
            }
                
            if (imgDisable != null)
                imgDisable.gameObject.SetActive(!value);
        }
    }
}
