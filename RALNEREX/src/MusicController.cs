/*
 * Keeps a single background-music player alive across scene loads: the first instance persists as
 * the static Music reference and any later copy destroys itself. On start it applies the saved
 * volume and plays the menu track.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour
{
    public static MusicController Music;
    public AudioClip menuClip;
    public AudioClip floatingIslandClip;
    public AudioSource audiosource;
    private void Awake()
    {

        if (Music == null)
        {
            DontDestroyOnLoad(gameObject);
            Music = this;
        }
        else if (Music != this)
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        // A saved Music value of 0 mutes the source; otherwise MusicValue sets the volume, with
        // 0.5 when nothing was saved.
        if (PlayerPrefs.GetFloat("Music",1) == 0)
        {
            audiosource.volume = 0;
        }
        else
        {
            audiosource.volume = PlayerPrefs.GetFloat("MusicValue", 0.5f);
        }
        BGMenu();
    }

    public void BGMenu()
    {
        audiosource.clip = menuClip;
        audiosource.Play();
    }
    public void BGFloatingIsland()
    {
        audiosource.clip = floatingIslandClip;
        audiosource.Play();
    }
}
