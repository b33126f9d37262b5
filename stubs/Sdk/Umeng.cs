// Stand-in for the Umeng analytics SDK: each call is logged, nothing is sent.
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        public static void SetLogEnabled(bool value)
        {
            Debug.Log("Umeng SetLogEnabled " + value);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng start " + appKey + " " + channelId);
        }

        public static void onPause()
        {
            Debug.Log("Umeng onPause");
        }

        public static void onResume()
        {
            Debug.Log("Umeng onResume");
        }

        public static void onKillProcess()
        {
            Debug.Log("Umeng onKillProcess");
        }
    }

    public class GA
    {
        public static void StartLevel(string level)
        {
            Debug.Log("Umeng StartLevel " + level);
        }

        public static void FinishLevel(string level)
        {
            Debug.Log("Umeng FinishLevel " + level);
        }
    }
}
