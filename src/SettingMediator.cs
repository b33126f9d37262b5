/*
 * Links the settings alert to signals. Clicks on close, sound and music dispatch their signals.
 * The view's refresh methods are subscribed to the refresh signals, so its switches move when a
 * change command dispatches the new state. The subscriptions are added on register and removed on
 * remove.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;

public class SettingMediator : Mediator
{
    [Inject]
    public SettingView v { get; set; }
    [Inject]
    public SCloseAlert closeAlert_signal { get; set; }
    [Inject]
    public SChangeSound changeSound_signal { get; set; }
    [Inject]
    public SChangeMusic changeMusic_signal { get; set; }
    [Inject]
    public SRefreshSound refreshSound_signal { get; set; }
    [Inject]
    public SRefreshMusic refreshMusic_signal { get; set; }

    public override void OnRegister()
    {
        v.OnInit();
        v.clickAction += OnClick;
        // Subscribes only after OnInit, so a refresh dispatched afterward reaches a view that is
        // already set up.
        AddListener();
    }

    public override void OnRemove()
    {
        // Dropping the view's listeners stops later refresh dispatches from calling into a view
        // that is no longer registered.
        RemoveListener();
    }
    void AddListener() 
    {
        refreshSound_signal.AddListener(v.RefreshSound);
        refreshMusic_signal.AddListener(v.RefreshMusic);
    }
    void RemoveListener() 
    {
        refreshSound_signal.RemoveListener(v.RefreshSound);
        refreshMusic_signal.RemoveListener(v.RefreshMusic);
    }
    void OnClick(string btnName)
    {
        switch (btnName)
        {
            case "close_btn":
                closeAlert_signal.Dispatch();
                break;
            case "sound_btn":
                changeSound_signal.Dispatch();
                break;
            case "music_btn":
                changeMusic_signal.Dispatch();
                break;

        }
    }
}
