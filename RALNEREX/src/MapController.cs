/*
 * Holds inspector references to both map detail levels and the ground and impact animators
 * GameController toggles.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapController : MonoBehaviour
{
    [Header("----------Map----------")]
    public GameObject mapLod0;
    public GameObject mapLod1;
    public Animator animatorGround;
    public List<Animator> animMapImpactLod0;
    public List<Animator> animMapImpactLod1;
}
