// Stand-in for the Unity engine: the UI, Playables, SceneManagement and Advertisements parts that
// the game's scripts call. Not Unity's code. Advertisement stands in for the ad service.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Component
    {
        public Texture2D texture;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.white, colorMultiplier = 1f };
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>The scene's onClick: listeners the scene wired, called by the host on a click.</summary>
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
    }
}

namespace UnityEngine.Playables
{
    /// <summary>A timeline player: its time advances by the frame's step while it plays.</summary>
    public class PlayableDirector : Component
    {
        public double time;
        public bool playing { get; private set; }
        public void Play() => playing = true;
        public void RebuildGraph() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in for the ad service: ready once initialized; showing an ad prints a line.</summary>
    public static class Advertisement
    {
        static string gameId;
        public static void Initialize(string id, bool testMode) => gameId = id;
        public static bool IsReady() => gameId != null;
        public static void Show() => Engine.Out.WriteLine($"[ad] an ad was shown (game id {gameId})");
    }
}
