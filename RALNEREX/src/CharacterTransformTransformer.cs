/*
 * Gives a transformer model the transformer animator controller and fighter id; base Awake is
 * skipped, so no rim materials are collected.
 */
using UnityEngine;

public class CharacterTransformTransformer : CharacterTransform
{
    protected override void Awake()
    {
        Animator charAnim = GetComponent<Animator>();
        if (charAnim.runtimeAnimatorController == null)
        {
            charAnim.runtimeAnimatorController = ManualSingletonMono<SGResourceManager>.Instance.transformerAnim;
            charAnim.SetInteger("Fighter", fighterId);
        }
    }
}
