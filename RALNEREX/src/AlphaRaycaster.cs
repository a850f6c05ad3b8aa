using UnityEngine.UI;

/// <summary>
/// The canvas raycaster that AlphaCheck adds: hits on graphics below their alpha threshold let
/// the click leak through. In selective mode only graphics with an AlphaCheck are tested.
/// </summary>
public class AlphaRaycaster : GraphicRaycaster
{
    public bool SelectiveMode = false;
}
