/*
 * Flips the stored sound flag through AudioProxy, passes 1 or 0 to AudioMgr.SetSoundVol to match,
 * then dispatches the new state so the settings switch can follow.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class ChangeSoundCommand : Command
{
    [Inject]
    public AudioProxy audioProxy { get; set; }
    [Inject]
    public SRefreshSound refreshSound_signal { get; set; }

    public override void Execute()
    {
        bool state = audioProxy.GetSound();
        state = !state;
        audioProxy.ChangeSound(state);
        AudioMgr.instance.SetSoundVol(Util.GetInt(state));
        refreshSound_signal.Dispatch(state);
    }
}
