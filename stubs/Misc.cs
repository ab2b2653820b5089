// Stand-in for the rest of the Unity engine that the scripts call (UnityEngine): renderers, sprites,
// particles, audio, input, the application, logging, gizmos, the camera and the inspector attributes.
// Written from the scripts' calls; play/ reads what they keep.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class Camera : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX, flipY;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How many times it was played.</summary>
        public int plays;
        public void Play() => plays++;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>The names of the clips played, for play/ to print.</summary>
        public readonly List<string> played = new List<string>();
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => played.Add(clip.name);
    }

    public static class Input
    {
        /// <summary>The axis values that play/ sets.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public static class Application
    {
        /// <summary>Ends the frame loop.</summary>
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>The engine's log, not the screen: it goes to standard error.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    /// <summary>Gizmos are drawn only in the engine's editor, never in a running game.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
