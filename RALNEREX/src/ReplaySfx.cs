/*
 * Records which clip is assigned to SfxController's audio source each frame and replays it with
 * PlayOneShot during playback. Both sides do nothing outside play mode.
 */
using UltimateReplay;
using UnityEngine;

public class ReplaySfx : ReplayBehaviour
{
    #region [OVERRIDE REPLAY BEHAVIOUR]

    public override void OnReplayStart()
    {
    }

    public override void OnReplaySerialize(ReplayState state)
    {
        if (!Application.isPlaying)
            return;

        // True means no clip; otherwise the name follows. The clip is then cleared, so each
        // assignment is recorded in one frame only.
        state.Write(SfxController.Sound.audiosource.clip == null);
        if (SfxController.Sound.audiosource.clip != null)
        {
            state.Write(SfxController.Sound.audiosource.clip.name);
            SfxController.Sound.audiosource.clip = null;
        }
    }

    public override void OnReplayDeserialize(ReplayState state)
    {
        if (!Application.isPlaying)
            return;

        if (!state.ReadBool())
        {
            string nameClip = state.ReadString();
            // Names that the replay manager cannot resolve are skipped without sound.
            if (ReplayManager.Instance.GetAudioClipByName(nameClip) != null)
            {
                SfxController.Sound.audiosource.PlayOneShot(ReplayManager.Instance.GetAudioClipByName(nameClip));
            }
        }
    }

    public override void OnReplayPlayPause(bool paused)
    {
    }

    #endregion //OVERRIDE REPLAY BEHAVIOUR
}
