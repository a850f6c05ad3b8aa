/*
 * Component that only stores an inspector-set integer index for other code to read.
 */
using UnityEngine;

public class MainUITutorialIndex : MonoBehaviour
{
    public int Index;
}
