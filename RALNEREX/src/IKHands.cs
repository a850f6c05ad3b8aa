/*
 * Pulls each hand onto an attach transform through Unity's hand IK, with a strength that fades in
 * after enabling and can be lowered by optional animator float parameters. OnEnable zeroes the
 * weights and starts FadeInIK, which raises the shared smoothIK factor from 0 to 1. OnAnimatorIK
 * multiplies that factor by one minus each hand's reduction and passes the result, with the attach
 * pose, to the Animator.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IKHands : MonoBehaviour
{

    public bool isUsingIKHands;

    public Transform leftHandObj;
    public Transform rightHandObj;

    public Transform attachLeft;
    public Transform attachRight;

    /// <summary>
    /// These show in the inspector, but each IK pass overwrites them with the computed weight, and
    /// position and rotation always get the same number.
    /// </summary>
    public float leftHandPositionWeight;
    public float leftHandRotationWeight;
    public float rightHandPositionWeight;
    public float rightHandRotationWeight;

    private Animator animator;

    private float LeftHandIKReduction;
    private float RightHandIKReduction;

    private float smoothIK;

    private Coroutine SmoothIKCoroutine;

    /// <summary>
    /// Hashed once at construction, so the lookups done on every IK pass compare ints instead of
    /// strings.
    /// </summary>
    private int LeftHandIKReductionHash = Animator.StringToHash("LHIKReduction");
    private int RightHandIKReductionHash = Animator.StringToHash("RHIKReduction");

    void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }

    private void OnEnable()
    {
        leftHandPositionWeight = 0;
        leftHandRotationWeight = 0;
        rightHandPositionWeight = 0;
        rightHandRotationWeight = 0;

        SmoothIKCoroutine = StartCoroutine(FadeInIK());
    }

    private void OnDisable()
    {
        if (SmoothIKCoroutine != null)
        {
            StopCoroutine(SmoothIKCoroutine);
        }
    }

    /// <summary>
    /// Unity calls this only for layers with IK Pass enabled. Nothing is set while IK is switched
    /// off or no Animator was found.
    /// </summary>
    private void OnAnimatorIK(int layerIndex)
    {
        if (!isUsingIKHands || animator == null)
        {
            return;
        }

        if (leftHandObj != null && attachLeft != null)
        {
            // A controller without this parameter gets zero reduction, which means full IK. The
            // parameter list is searched on every pass.
            if (animator.parameters.Any(x => x.nameHash == LeftHandIKReductionHash))
            {
                LeftHandIKReduction = animator.GetFloat(LeftHandIKReductionHash);
            }
            else
            {
                LeftHandIKReduction = 0;
            }

            // Example: a reduction of 0.25 while the fade is halfway (0.5) gives (1 - 0.25) * 0.5
            // = 0.375.
            leftHandPositionWeight = leftHandRotationWeight = (1 - LeftHandIKReduction) * smoothIK;

            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, leftHandPositionWeight);
            animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, leftHandRotationWeight);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, attachLeft.position);
            animator.SetIKRotation(AvatarIKGoal.LeftHand, attachLeft.rotation);
        }

        if (rightHandObj != null && attachRight != null)
        {
            if (animator.parameters.Any(x => x.nameHash == RightHandIKReductionHash))
            {
                RightHandIKReduction = animator.GetFloat(RightHandIKReductionHash);
            }
            else
            {
                RightHandIKReduction = 0;
            }

            rightHandPositionWeight = rightHandRotationWeight = (1 - RightHandIKReduction) * smoothIK;

            animator.SetIKPositionWeight(AvatarIKGoal.RightHand, rightHandPositionWeight);
            animator.SetIKRotationWeight(AvatarIKGoal.RightHand, rightHandRotationWeight);
            animator.SetIKPosition(AvatarIKGoal.RightHand, attachRight.position);
            animator.SetIKRotation(AvatarIKGoal.RightHand, attachRight.rotation);
        }
    }

    IEnumerator FadeInIK()
    {
        // Fade the IK weights in over about 0.2 seconds.
        smoothIK = 0;
        while (smoothIK < 1)
        {
            // At 60 fps each frame adds about 0.083, so the loop ends after about twelve frames,
            // and the assignment below clamps any overshoot.
            smoothIK += Time.deltaTime * 5;
            yield return null;
        }
        smoothIK = 1;
    }
}
