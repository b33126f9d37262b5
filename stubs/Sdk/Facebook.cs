// Stand-in for the Facebook SDK: Init and ShareLink are logged, nothing is posted.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init(string appId)
        {
            Debug.Log("FB Init " + appId);
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, Delegate callback)
        {
            Debug.Log("FB ShareLink " + contentURL + " " + contentTitle);
        }
    }
}
