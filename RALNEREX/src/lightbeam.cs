using UnityEngine;

/// <summary>A beam effect drawn between its two end points (the Shackles skill moves them).</summary>
public class lightbeam : MonoBehaviour
{
    public Transform StartPos;
    public Transform EndPos;
}
