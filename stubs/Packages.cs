// Stand-ins for the packages that the scripts name and that no registry serves: the engine's scene
// manager (UnityEngine.SceneManagement), UI (UnityEngine.UI), event system (UnityEngine.EventSystems)
// and events (UnityEngine.Events), TextMeshPro (TMPro), Spine's runtime (Spine, Spine.Unity) and
// Live2D's look-at (Live2D.Cubism.Framework.LookAt). Written from the scripts' calls; they draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The builder of each build index, registered by play/.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        /// <summary>Every object goes and the scene is built at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float fill;
        /// <summary>Held between 0 and 1.</summary>
        public float value { get => fill; set => fill = Math.Clamp(value, 0, 1); }
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace Spine
{
    public class Animation
    {
        public string Name { get; }
        public Animation(string name) { Name = name; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TimeScale = 1;
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop) =>
            tracks[trackIndex] = new TrackEntry { Animation = new Animation(animationName), Loop = loop };
        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out var t) ? t : null;
    }

    public class Skeleton
    {
        public float ScaleX = 1;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : Behaviour
    {
        public Skeleton Skeleton { get; } = new Skeleton();
        public Spine.AnimationState AnimationState { get; } = new Spine.AnimationState();
    }
}

namespace Live2D.Cubism.Framework.LookAt
{
    public interface ICubismLookTarget
    {
        Vector3 GetPosition();
        bool IsActive();
    }
}
