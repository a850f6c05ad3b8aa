using UnityEngine;

/// <summary>
/// Plays the UI and battle sound effects through one AudioSource. Like MusicController, one
/// instance survives scene loads and any later copy destroys itself in Awake.
/// </summary>
public class SfxController : MonoBehaviour
{
    public static SfxController Sound;
    public AudioSource audiosource;
    public AudioClip menuBtnTapClip;
    public AudioClip menuBattleBtnTapClip;
    public AudioClip btnConfirmClip;
    public AudioClip btnCancelClip;
    public AudioClip tapSwitchClip;

    private void Awake()
    {
        if (Sound == null)
        {
            DontDestroyOnLoad(gameObject);
            Sound = this;
        }
        else if (Sound != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // A Sound setting of 0 mutes effects. Otherwise SoundValue sets the volume.
        audiosource.volume = PlayerPrefs.GetFloat("Sound", 1f) == 0 ? 0f : PlayerPrefs.GetFloat("SoundValue", 1f);
    }

    public void MenuBtnTap() { PlayOneShot(menuBtnTapClip); }
    public void MenuBattleBtnTap() { PlayOneShot(menuBattleBtnTapClip); }
    public void BtnConfirm() { PlayOneShot(btnConfirmClip); }
    public void BtnCancel() { PlayOneShot(btnCancelClip); }
    public void TapSwitch() { PlayOneShot(tapSwitchClip); }

    /// <summary>
    /// Plays the clip and leaves it in audiosource.clip, where ReplaySfx records its name (and
    /// clears it) on the next replay frame.
    /// </summary>
    public void PlayOneShotReplay(AudioClip clip)
    {
        if (clip == null)
            return;
        audiosource.clip = clip;
        audiosource.PlayOneShot(clip);
    }

    private void PlayOneShot(AudioClip clip)
    {
        if (clip != null)
            audiosource.PlayOneShot(clip);
    }
}
