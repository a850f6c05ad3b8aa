using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This component will help to select UI Graphic with non-zero alpha and let click event leak through otherwise.
/// </summary>

[AddComponentMenu("Event/Alpha Check")]
[ExecuteInEditMode]
public class AlphaCheck : MonoBehaviour
{
    /// <summary>
    /// This will include Graphic's color in alpha calculations.
    /// </summary>

    [Tooltip("Include material tint color when checking alpha.")]
    public bool IncludeMaterialAlpha = false;
    
    /// <summary>
    /// Alpha should be greater than this value to let your component perform raycast.
    /// By default raycast should be able detect everything what is not completely
    /// transparent.
    /// </summary>

    [Tooltip("Below that value of alpha this component won't react to raycast.")] 
    [Range(0, 1.0f)] 
    public float AlphaThreshold = 0.9f;


    /// <summary>
    /// Also runs in the editor, because of ExecuteInEditMode.
    /// </summary>
    void OnEnable()
    {
        // One raycaster serves the scene, so later AlphaCheck components reuse it.
        if ((AlphaRaycaster)Object.FindObjectOfType(typeof(AlphaRaycaster)) != null)
        {
            return;
        }
        // Only the first Canvas found gets the raycaster; without one, nothing is added.
        var canvas = (Canvas)Object.FindObjectOfType(typeof(Canvas));
        if (canvas == null)
        {
            return;
        }
        var alphaCaster = canvas.gameObject.AddComponent<AlphaRaycaster>();
        alphaCaster.SelectiveMode = true;
    }
}
