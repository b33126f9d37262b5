/*
 * Handles the tili alert's buttons. Close and no just dispatch the close signal. Yes plays a video
 * when LORVOTEC reports one, then adds one tili and closes the alert.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;

public class TiliMediator : Mediator
{
    [Inject]
    public InfoProxy infoProxy { get; set; }
    [Inject]
    public TiliView v { get; set; }
    [Inject]
    public SEnterScene enterScene_signal { get; set; }
    [Inject]
    public SOpenAlert openAlert_signal { get; set; }
    [Inject]
    public SCloseAlert closeAlert_signal { get; set; }
    [Inject]
    public SChangeTili changeTili_signal { get; set; }

    public override void OnRegister()
    {
        Debug.Log("onregister");
        v.OnInit();
        v.clickAction += OnClick;
    }

    public override void OnRemove()
    {
        v.clickAction -= OnClick;
    }

    void OnClick(string btnName) {
        Debug.Log(btnName);
        switch (btnName) {
            case "close_btn":
                closeAlert_signal.Dispatch();
                break;

            case "yes_btn":
                if (LORVOTEC.hasVideo())
                {
                    LORVOTEC.PlayVideo();
                }
                // The grant of one tili and the close sit outside the if, so they happen whether
                // or not a video was available.
                changeTili_signal.Dispatch(1);
                closeAlert_signal.Dispatch();
                break;
                
            case "no_btn":
                closeAlert_signal.Dispatch();
                break;
        }
    }
}
