// Stand-in for the engine's UI (Text, Image, Button), event system drag, scene management and the
// social (leaderboard) API. Nothing is drawn; the start program clicks buttons and drags by name.
// The leaderboard service is not rebuilt.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }

        public float fillAmount { get; set; } = 1;

        public void SetNativeSize()
        {
        }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action listeners;

            public void AddListener(Action call)
            {
                listeners += call;
            }

            public void Invoke()
            {
                listeners?.Invoke();
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The game has one scene and loads no other.</summary>
    public static class SceneManager
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface IScore
    {
        string userID { get; }
        string formattedValue { get; }
    }

    public interface ILeaderboard
    {
        IScore[] scores { get; }
        string title { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    /// <summary>The game builds for Android only; Game Center is not used.</summary>
    public static class GameCenterPlatform
    {
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        /// <summary>No leaderboard service: no profiles are known.</summary>
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(new IUserProfile[0]);
        }
    }
}
