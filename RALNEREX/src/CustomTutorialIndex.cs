/*
 * Component that only stores an inspector-set UI index and a hide flag for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomTutorialIndex : MonoBehaviour
{
    public int UI_Index;
    public bool isHideActive;
}
