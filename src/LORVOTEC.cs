/*
 * Connects the game to its platform services: interstitial and video ads, Google Play purchases
 * and leaderboards, analytics and Facebook sharing. Start sets up the SDKs and caches the current
 * Android activity in _TJGooglePlay. Purchase and leaderboard calls are sent to that activity by
 * method name. Results come back as callbacks, which raise completeVideo or onSdkPay_action for
 * game code. The singleton is set in Awake, so other components can use instance from their own
 * Start onward.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using Facebook.Unity;

public class LORVOTEC : MonoBehaviour
{
    private static LORVOTEC _instance = null;
    public static LORVOTEC instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    #region ModulerSDK接口

    /// <summary>
    /// Raised when a video ad ends, with true only if it was watched to completion.
    /// </summary>
    public Action<bool> completeVideo;

    /// <summary>
    /// Adds logging handlers for the no-ad, displayed and closed results to the given or a new
    /// CallBackInfo. The interstitial is shown only on Android.
    /// </summary>
    public void ShowInsert(CallBackInfo cbi = null)
    {
        if (cbi == null)
        {
            cbi = new CallBackInfo();
        }
        cbi.Add(CallBackManager.ADResult.没有广告.ToString(), () =>
        {
            Debug.Log("没有广告");
        });
        cbi.Add(CallBackManager.ADResult.展示结束.ToString(), () =>
        {
            Debug.Log("展示结束");
        });
        cbi.Add(CallBackManager.ADResult.关闭.ToString(), () =>
        {
            Debug.Log("关闭");
        });
        Debug.Log("ShowInsert");
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                break;
            case RuntimePlatform.Android:
                TJFacebookAD.ShowInterstitial(cbi);
                break;
        }
    }
    public void LoadInsert()
    {
    }

    /* *
     *  广告类型：video
     * */
    public static bool hasVideo()
    {
        Debug.Log("hasVideo" + Vungle.isAdvertAvailable());
        return Vungle.isAdvertAvailable();
    }

    public static void PlayVideo()
    {
        Debug.Log("playVideo" + Vungle.isAdvertAvailable());
        if (Vungle.isAdvertAvailable())
        {   // make sure an advert is available before attempting to play it, ideally do this well ahead of actually wanting to play the advert so correct media is cached and doesn't cause delay in displaying the advert
            // Requests the ad with an orientation option. The outcome arrives through
            // onAdFinishedEvent, which Start subscribes.
            Vungle.playAdWithOptions(new Dictionary<string, object>() { { "orientation", true } }); // will display a video
        }
    }

    void onAdFinishedEvent(AdFinishedEventArgs arg)
    {
        Debug.Log("onAdFinishedEvent. watched: " + arg.TimeWatched + ", length: " + arg.TotalDuration + ", isCompletedView: " + arg.IsCompletedView);
        // Partial views report false, so a reward listener can grant the reward only on true.
        if (arg.IsCompletedView)
        {
            if (completeVideo != null)
            {
                completeVideo(true);
            }
        }
        else
        {
            if (completeVideo != null)
            {
                completeVideo(false);
            }
        }
    }

    /* *
     * 调用GooglePlay支付
     * */
    public  void GPPay(string sku)
    {
        Debug.Log("GPPay");

        Debug.Log("GPPay_in");
        // The SKU is sent to the activity by method name, and the outcome returns later through
        // OnPayCallBack. _TJGooglePlay is set only in Start on a device.
        _TJGooglePlay.Call("Buy", sku);
    }


    static AndroidJavaObject _TJGooglePlay;
    public Action<int> onSdkPay_action;
    /* *
     * Google play 支付回调 
     * */
    public void OnPayCallBack(string result)
    {
        Debug.Log(result);
        // A successful result is colon-separated text whose second field is the product SKU. Each
        // of the three known SKUs passes its coin amount to onSdkPay_action; any other SKU is
        // logged but grants nothing.
        if (result != "Fail")
        {
            Debug.Log("支付成功");
            if (result.Split(':')[1].Equals("zjcl.149coins"))
            {
                if (onSdkPay_action != null)
                {
                    onSdkPay_action(149);
                }
            }
            if (result.Split(':')[1].Equals("zjcl.249coins"))
            {
                if (onSdkPay_action != null)
                {
                    onSdkPay_action(249);
                }
            }
            if (result.Split(':')[1].Equals("zjcl.699coins"))
            {
                if (onSdkPay_action != null)
                {
                    onSdkPay_action(699);
                }
            }
        }
        else
        {
            Debug.Log("支付失败");
        }
    }


    void Start()
    {
        // In the Windows editor no SDK is set up and no activity is fetched.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }

        //友盟统计
        Umeng.Analytics.SetLogEnabled(true);
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "Google Play");

        //facebook分享
        FB.Init("YOUR_FACEBOOK_APP_ID");

        //vungle视频广告
        Vungle.init("YOUR_VUNGLE_APP_ID", "YOUR_VUNGLE_APP_ID", string.Empty);
        // From here on, every finished video reaches completeVideo through onAdFinishedEvent.
        Vungle.onAdFinishedEvent += onAdFinishedEvent;



        //获取支付

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // currentActivity is the running Android activity. The wrapper class is disposed, but
            // the activity reference is kept.
            _TJGooglePlay = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }

    private string mStatus;

    public static void SubmitScore(long score)
    {
        _TJGooglePlay.Call("SubmitScore", "YOUR_LEADERBOARD_ID",score);
    }

    public static void ShowLeaderboards()
    {
         _TJGooglePlay.Call("ShowLeaderboards", "YOUR_LEADERBOARD_ID");
    }




    internal void LoadUsersAndDisplay(ILeaderboard lb)
    {
        // show the leaderboard
        List<string> userIds = new List<string>();
        foreach (IScore score in lb.scores)
        {
            userIds.Add(score.userID);
        }
        // Profiles load asynchronously. The callback rebuilds mStatus with one line per score,
        // showing the user's name or a placeholder with the ID when no profile matched.
        Social.LoadUsers(userIds.ToArray(), (users) =>
        {
            mStatus = "Leaderboard loading: " + lb.title +
                " count = " + lb.scores.Length;
            foreach (IScore score in lb.scores)
            {
                IUserProfile user = FindUser(users, score.userID);
                mStatus += "\n" + score.formattedValue +
                    " by " + (user != null ? user.userName : "**unk_" + score.userID + "**");
            }
        });
    }

    /// <summary>
    /// Searches the array in order and returns the first profile whose ID matches, or null if none
    /// does.
    /// </summary>
    IUserProfile FindUser(IUserProfile[] users, string userid)
    {
        foreach (IUserProfile user in users)
        {
            if (user.id == userid)
                return user;
        }
        return null;
    }



    public static void Share()
    {
        // Shares the store page with a message that includes the stored best score, or 0 if none
        // was saved.
        FB.ShareLink(new System.Uri("https://play.google.com/store/apps/details?id=com.fentevan.zjcl"), "天台跑酷这游戏真有毒，根本停不下来！我刚刚跑了" + PlayerPrefs.GetInt("best", 0) + "米，赶快戳进来和我一起玩！", "", null, null);
    }

    #endregion
}
