/*
 * Connects the main menu view to the rest of the game. On registration it initialises the view,
 * routes its button clicks to OnClick, hooks GiftManager callbacks, and forwards stamina and star
 * refresh signals to the view; OnRemove undoes these hooks. Button handling spends or grants
 * stamina and stars through change signals, switches scenes or opens alerts, and calls LORVOTEC
 * for leaderboards and video.
 */
using System;
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;

public class MainMediator : Mediator
{
    [Inject]
    public MainView v { get; set; }

    [Inject]
    public SEnterScene enterScene_signal { get; set; }

    [Inject]
    public SOpenAlert openAlert_signal { get; set; }

    [Inject]
    public SChangeTili changeTili_signal { get; set; }

    [Inject]
    public SChangeStar changeStar_signal { get; set; }

    [Inject]
    public SRefreshTili refreshTili_signal { get; set; }

    [Inject]
    public SRefreshStar refreshStar_signal { get; set; }


    public override void OnRegister()
    {
        v.OnInit();
        v.clickAction += OnClick;
        GiftManager.instance.addTili_action += AddTili;
        GiftManager.instance.refreshGift_action += RefreshGift;
        AddListener();
        // GiftManager gets the view only after all listeners and callbacks are attached.
        GiftManager.instance.GetMainView(v);
    }

    public override void OnRemove()
    {
        // Mirrors OnRegister so the refresh signals and GiftManager stop calling this mediator's
        // handlers.
        RemoveListener();
        GiftManager.instance.addTili_action -= AddTili;
        GiftManager.instance.refreshGift_action -= RefreshGift;
    }

    private void AddListener()
    {
        refreshTili_signal.AddListener(v.RefreshTili);
        refreshStar_signal.AddListener(v.RefreshStar);
    }
    private void RemoveListener()
    {
        refreshTili_signal.RemoveListener(v.RefreshTili);
        refreshStar_signal.RemoveListener(v.RefreshStar);
    }

    private void AddTili()
    {
        changeTili_signal.Dispatch(1);
    }

    private void RefreshGift(bool isReset)
    {
        Debug.Log("刷新奖励1");
    }

    private void OnClick(string btnName)
    {
        Debug.Log(btnName);
        switch(btnName)
        {
            case "play_btn":
                // With zero or less stamina, the play button shakes the object named "tili" and
                // returns without spending stamina or changing scene.
                if(v.GetTili()<=0)
                {
                    GameObject.Find("tili").transform.DOShakePosition(0.15f, 6, 20, 90, false, true);
                    return;
                }
                // One stamina is spent before the game scene is entered.
                changeTili_signal.Dispatch(-1);
                enterScene_signal.Dispatch(EScene.GameView);
                break;
            case "skin_btn":
                enterScene_signal.Dispatch(EScene.SkinView);
                break;
            case "rank_btn":
                LORVOTEC.ShowLeaderboards();
                break;
            case "setting_btn":
                openAlert_signal.Dispatch(EAlert.SettingView);
                break;
            case "waveCnt_btn":
                // Only a full wave bar grants stars. The integer Random.Range excludes 100, so the
                // reward is 1 to 99.
                if (v.waveVal.fillAmount >= 1)
                {
                    changeStar_signal.Dispatch( UnityEngine.Random.Range(1,100));
                    GiftManager.instance.LqWaveGift();
                }
                break;
            case "daily_btn":
                if(LORVOTEC.hasVideo())
                {
                    LORVOTEC.PlayVideo();
                    Debug.Log("观看视频");
                }
                // The daily reward cycles through three stored steps: 0 gives 10 stars, 1 gives
                // 15, and 2 gives 25 plus the daily gift, then resets to 0. This runs whether or
                // not a video played.
                switch (PlayerPrefs.GetInt("click_daily_btn", 0))
                {
                    case 0:
                        changeStar_signal.Dispatch(10);
                        PlayerPrefs.SetInt("click_daily_btn",1);
                        break;
                    case 1:
                        changeStar_signal.Dispatch(15);
                        PlayerPrefs.SetInt("click_daily_btn", 2);
                        break;
                    case 2:
                        changeStar_signal.Dispatch(25);
                        PlayerPrefs.SetInt("click_daily_btn", 0);
                        GiftManager.instance.LqDailyGift();
                        break;
                }
                break;
            case "tili_btn":
                openAlert_signal.Dispatch(EAlert.TiliView);
                break;
            case "video_btn":
                if (LORVOTEC.hasVideo())
                {
                    LORVOTEC.PlayVideo();
                    Debug.Log("观看视频");
                }
                // Stamina is granted even when no video was available.
                changeTili_signal.Dispatch(1);
                break;
        }
    }
}
