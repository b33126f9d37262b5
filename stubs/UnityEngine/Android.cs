// Stand-in for the engine's bridge to the Android side (AndroidJavaObject, AndroidJavaClass) and for
// the Java plug-ins behind it: the store activity (billing and leaderboard) and com.tj.sdk's
// TJFacebookAD and TJAppsFlyer. Each call is logged; where the plug-in answers, it sends the named
// method to the scene object that carries it on the next frame. The store answers unpaid; only a
// test's own call may set paid.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal static bool paid;
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            switch (className + "." + methodName)
            {
                case "com.tj.sdk.TJFacebookAD.ShowInterstitial":
                    Answer("TJFacebookAD", "TJFacebookAD_OnADCallBack", "Interstitial|NoAD|" + args[0]);
                    break;
                case "com.unity3d.player.UnityPlayer.currentActivity.Buy":
                    Answer("LORVOTEC", "OnPayCallBack", paid ? "Success:" + args[0] : "Fail");
                    break;
            }
        }

        static void Answer(string objectName, string methodName, string message)
        {
            EngineLoop.nextFrame.Add(() => EngineLoop.SendMessage(objectName, methodName, message));
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
