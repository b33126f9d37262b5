/*
 * Flips the stored music flag through AudioProxy, passes 1 or 0 to AudioMgr.SetMusicVol to match,
 * then dispatches the new state so the settings switch can follow.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class ChangeMusicCommand : Command
{
    [Inject]
    public AudioProxy audioProxy { get; set; }
    [Inject]
    public SRefreshMusic refreshMusic_signal { get; set; }

    public override void Execute()
    {
        bool state = audioProxy.GetMusic();
        state = !state;
        audioProxy.ChangeMusic(state);
        AudioMgr.instance.SetMusicVol(Util.GetInt(state));
        refreshMusic_signal.Dispatch(state);
    }
}
