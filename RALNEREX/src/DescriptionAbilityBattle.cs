/*
 * Holds the three text fields that show an ability's name, level and description.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionAbilityBattle : MonoBehaviour
{
    public Text lbAbilityDescription;
    public Text lbAbilityDisplayName;
    public Text lbAbilityLevel;
}
