/*
 * Wraps an Android ad bridge for banner and interstitial ads. ShowInterstitial stores the caller's
 * CallBackInfo with CallBackManager.Set and passes the result to the bridge. The bridge later
 * reports events as pipe-separated strings to TJFacebookAD_OnADCallBack. That method looks the
 * entry up with CallBackManager.Get and runs the matching result handler. The static methods need
 * Start to have created the bridge first.
 */
using UnityEngine;

public class TJFacebookAD : MonoBehaviour
{
    private static AndroidJavaObject _TJFacebookAD = null;

    void Start()
    {
        _TJFacebookAD = new AndroidJavaObject("com.tj.sdk.TJFacebookAD");
        _TJFacebookAD.Call("Init", new object[] { null, "YOUR_FACEBOOK_PLACEMENT_ID" });
    }

    public static void ShowBanner(bool show)
    {
        _TJFacebookAD.Call("ShowBanner", new object[] { show });
    }

    public static void ShowInterstitial(CallBackInfo cbi)
    {
        _TJFacebookAD.Call("ShowInterstitial", new object[] { CallBackManager.Set(cbi) });
    }


    /* *
      *  展示广告的回调
      * */
    public void TJFacebookAD_OnADCallBack(string param)
    {
        // The format is type|event|extra. For interstitial events the third field is the value
        // CallBackManager.Get looks up, except OnError, whose message is in the fourth field.
        // Banner events only log errors.
        string[] param2 = param.Split('|');
        switch (param2[0])
        {
            case "Banner":
                switch (param2[1])
                {
                    case "AdClicked":
                        break;
                    case "AdLoaded":
                        break;
                    case "OnError":
                        Debug.Log("error = " + param2[2]);
                        break;
                }
                break;
            case "Interstitial":
                switch (param2[1])
                {
                    case "OnClicked":
                        break;
                    case "OnLoaded":
                        Debug.Log("Interstitial OnLoaded");
                        break;
                    case "OnDisplayed":
                        CallBackManager.Get(param2[2], false).Run(CallBackManager.ADResult.展示结束.ToString());
                        break;
                    case "OnDismissed":
                        CallBackManager.Get(param2[2], true).Run(CallBackManager.ADResult.关闭.ToString());
                        break;
                    case "OnError":
                        Debug.Log("error = " + param2[3]);
                        break;
                    case "StartShow":
                        CallBackManager.Get(param2[2], false).Run(CallBackManager.ADResult.开始展示.ToString());
                        break;
                    case "NoAD":
                        CallBackManager.Get(param2[2], true).Run(CallBackManager.ADResult.没有广告.ToString());
                        break;
                }
                break;
        }
    }
}
