/*
 * Plays background music and one-shot sound effects through two AudioSources, with one shared
 * instance that Awake sets. PlayMusic swaps the current music clip and StopMusic fades it out,
 * while PlayOneShot lets sounds overlap.
 */
using UnityEngine;
using DG.Tweening;

public class AudioMgr : MonoBehaviour {

    public AudioSource musicPlayer;
    public AudioSource soundPlayer;

    public float musicVol = 1;
    public float soundVol = 1;
    private float prevVol;
    /// <summary>
    /// Set in Awake, so instance is null until this object has woken, and the last AudioMgr to wake
    /// replaces any earlier one.
    /// </summary>
    private static AudioMgr _instance;
    public static AudioMgr instance
    {
        get { return _instance; }
    }

    public AudioClip BeginClip;
    public AudioClip ButtonClip;
    public AudioClip CoinClip;
    public AudioClip DieClip;
    public AudioClip EndClip;
    public AudioClip UpClip;
    public AudioClip DownClip;
    public AudioClip MainBgmClip;
    public AudioClip GameBgmClip;

    void Awake()
    {
        _instance = this;
    }

    public void SetMusicVol(int vol)
    {
        musicVol = vol;
        musicPlayer.volume = vol;
    }

    public void SetSoundVol(int vol)
    {
        soundVol = vol;
        soundPlayer.volume = vol;
    }

    public void PlayMusic(AudioClip clip)
    {
        Debug.Log("play " +clip.name);
        musicPlayer.clip = clip;
        musicPlayer.Play(); 
    }

    public void StopMusic()
    {
        // The volume is saved before the one-second fade to 0 and restored after Stop, so the next
        // PlayMusic starts at the old level rather than in silence.
        prevVol = musicPlayer.volume;
        musicPlayer.DOFade(0, 1)
            .OnComplete(()=>{
                musicPlayer.Stop();
                Debug.Log("prevVol " + prevVol);
                musicPlayer.volume = prevVol;
            });
    }

    public void PlaySound(AudioClip clip)
    {
        soundPlayer.PlayOneShot(clip);
    }
}
