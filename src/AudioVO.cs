/// <summary>
/// Plain holder of the sound and music on/off flags that AudioProxy keeps and SettingView reads.
/// </summary>
public class AudioVO
{
    public AudioVO(bool sound, bool music)
    {
        this.sound = sound;
        this.music = music;
    }

    public bool sound { get; set; }

    public bool music { get; set; }
}
