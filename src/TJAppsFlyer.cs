/*
 * Creates the Android attribution bridge in Start and initializes it with a developer key and the
 * application id.
 */
using UnityEngine;

public class TJAppsFlyer : MonoBehaviour
{
    private static AndroidJavaObject _TJAppsFlyer = null;

    void Start()
    {
        _TJAppsFlyer = new AndroidJavaObject("com.tj.sdk.TJAppsFlyer");
        _TJAppsFlyer.Call("Init", new object[] { "YOUR_APPSFLYER_DEV_KEY", "com.fentevan.zjcl" });
    }
}
