/*
 * Holds the sound and music on/off flags in one AudioVO and writes every change to PlayerPrefs as
 * well, so the saved value and the in-memory flag stay in step.
 */
using UnityEngine;

public class AudioProxy
{
    AudioVO audio_vo;

    public AudioProxy()
    {
        // A missing key reads as 1, so both flags start on; any stored nonzero value also counts
        // as on.
        audio_vo = new AudioVO(Util.GetBool(PlayerPrefs.GetInt("sound", 1)), Util.GetBool(PlayerPrefs.GetInt("music", 1)));
    }

    public void ChangeSound(bool state)
    {
        PlayerPrefs.SetInt("sound", Util.GetInt(state));
        audio_vo.sound = state;
    }

    public void ChangeMusic(bool state)
    {
        PlayerPrefs.SetInt("music", Util.GetInt(state));
        audio_vo.music = state;
    }

    public AudioVO GetAudioVO()
    {
        return audio_vo;
    }

    public bool GetSound()
    {
        return audio_vo.sound;
    }

    public bool GetMusic()
    {
        return audio_vo.music;
    }
}
