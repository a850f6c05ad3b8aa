/*
 * Records an Animator in replay states and plays it back through the replay callbacks. Each
 * serialize writes the speed and a changed-state flag, and writes the layer-0 full path hash only
 * when it differs from the last one written. Deserialize reads these back in the same order and
 * plays the state when the flag is set. Pausing or resetting freezes the animator by setting its
 * speed to zero.
 */
using UltimateReplay;
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class MinionAnimCtrl : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// Starts at -1 so the first serialized frame writes the hash, unless the state's hash is
    /// itself -1.
    /// </summary>
    private int lastPathHash = -1;

    public void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void OnReplayUpdate()
    { }

    public void OnReplaySpawned()
    {
        animator.enabled = true;
    }

    public void OnReplaySerialize(ReplayState state)
    {
        if (!gameObject.activeSelf || animator == null || !animator.gameObject.activeSelf)
        { return; }

        state.Write(animator.speed);
        state.Write(lastPathHash != animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
        if (lastPathHash != animator.GetCurrentAnimatorStateInfo(0).fullPathHash)
        {
            state.Write(animator.GetCurrentAnimatorStateInfo(0).fullPathHash);
            lastPathHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
        }
    }

    public void OnReplayDeserialize(ReplayState state)
    {
        if (!gameObject.activeSelf || animator == null || !animator.gameObject.activeSelf)
        { return; }

        animator.speed = state.ReadFloat();
        // The flag says whether a hash follows, so the int is read only when it was written and
        // the stream stays aligned.
        if (state.ReadBool())
        { animator.Play(state.Read32()); }
    }

    public void OnReplayPlayPause(bool paused)
    {
        if (!gameObject.activeSelf || animator == null || !animator.gameObject.activeSelf)
        { return; }

        if (paused)
        {
            animator.speed = 0f;
        }
    }

    public void OnReplayReset()
    {
        if (!gameObject.activeSelf || animator == null || !animator.gameObject.activeSelf)
        { return; }

        animator.speed = 0f;
    }

    public void FootR()
    { }

    public void FootL()
    { }
}
