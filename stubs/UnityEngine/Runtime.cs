// Stand-in for the Unity engine's runtime services, assets and built-in components (not Unity's
// code): only the members this project calls. PlayerPrefs are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// The frame's length times timeScale.
        /// </summary>
        public static float deltaTime { get; internal set; }

        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel() => level;

        /// <summary>
        /// The applyExpensiveChanges argument is ignored here; in Unity that flag decides whether
        /// costly quality changes, such as anti-aliasing, are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public void SetTexture(string name, Texture value) => textures[name] = value;

        public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
    }

    /// <summary>
    /// Plays nothing; a source on an inactive object is not playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        bool playing;

        public bool isPlaying => playing && gameObject.activeInHierarchy;

        public void Play() => playing = true;

        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public class SpaceAttribute : Attribute
    {
        /// <summary>
        /// The height is dropped here, whereas Unity's SpaceAttribute keeps it in its height field.
        /// </summary>
        public SpaceAttribute(float height)
        {
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class HideInInspectorAttribute : Attribute
    {
    }
}

namespace UnityEngine.Windows
{
}
