/*
 * Holds the RawImage that displays a single effect's icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectIconComp : MonoBehaviour
{
    public RawImage icon;
}
