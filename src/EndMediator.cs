/*
 * Turns clicks on the end-of-round screen into signals and calls. The skin and home buttons play
 * the main music clip, clear the game and close the alert before entering their scene; replay does
 * the same without the music, but first needs at least one tili, which it spends by dispatching
 * -1. The leaderboard and share buttons call LORVOTEC directly. The click handler is attached on
 * register and detached on remove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;

public class EndMediator : Mediator
{
    [Inject]
    public EndView v { get; set; }
    [Inject]
    public SEnterScene enterScene_signal { get; set; }
    [Inject]
    public SOpenAlert openAlert_signal { get; set; }
    [Inject]
    public SCloseAlert closeAlert_signal { get; set; }
    [Inject]
    public SClearGame clearGame_signal { get; set; }
    [Inject]
    public SSaveBest saveBest_signal { get; set; }

    [Inject]
    public SChangeTili changeTili_signal { get; set; }

    public override void OnRegister()
    {
        v.OnInit();
        v.clickAction += OnClick;
    }

    public override void OnRemove()
    {
        v.clickAction -= OnClick;
    }

    void OnClick(string btnName) {
        switch (btnName) {
            case "rank_btn":
                LORVOTEC.ShowLeaderboards();
                break;
            case "skin_btn":
                AudioMgr.instance.PlayMusic(AudioMgr.instance.MainBgmClip);
                clearGame_signal.Dispatch();
                closeAlert_signal.Dispatch();
                enterScene_signal.Dispatch(EScene.SkinView);
                break;
            case "replay_btn":
                // EndView.tili comes from the open data, so a count of zero or below blocks replay
                // and only shakes the counter; nothing is dispatched.
                if (v.tili <= 0) {
                    v.ShakeTiliTip();
                    return;
                }
                clearGame_signal.Dispatch();
                closeAlert_signal.Dispatch();
                changeTili_signal.Dispatch(-1);
                enterScene_signal.Dispatch(EScene.GameView);
                break;
            case "home_btn":
                AudioMgr.instance.PlayMusic(AudioMgr.instance.MainBgmClip);
                clearGame_signal.Dispatch();
                closeAlert_signal.Dispatch();
                enterScene_signal.Dispatch(EScene.MainView);
                break;
            case "share_btn":
                LORVOTEC.Share();
                break;
        }
    }
}
