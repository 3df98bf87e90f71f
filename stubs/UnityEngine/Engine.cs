// A stand-in for the Unity engine: time, input, settings, and plain renderer, sound, physics and camera parts that
// keep what is set so that a run can read it. Nothing is drawn or heard, and no contact is computed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>One frame is one fixed step of 0.02 s, scaled by timeScale; at timeScale 0 time stands still.</summary>
    public static class Time
    {
        internal static double now;

        public static float time => (float)now;
        /// <summary>
        /// Always 0.02 × timeScale here; in Unity it is the real frame's length, scaled.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 s here; in Unity, fixedDeltaTime can be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; }
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            now = 0;
            frameCount = 0;
            timeScale = 1;
            deltaTime = fixedDeltaTime;
        }
    }

    public enum KeyCode
    {
        A,
        F,
        R,
        Escape,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    /// <summary>The device: the host sets axes, buttons, keys, mouse buttons and the mouse position.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // Each control held down, with the frame its press started in.
        static readonly Dictionary<object, int> held = new Dictionary<object, int>();

        public static Vector3 mousePosition { get; set; }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetButton(string buttonName, bool down) => Hold(buttonName, down);
        public static void SetKey(KeyCode key, bool down) => Hold(key, down);
        public static void SetMouseButton(int button, bool down) => Hold(button, down);

        static void Hold(object control, bool down)
        {
            if (!down)
            {
                held.Remove(control);
            }
            else if (!held.ContainsKey(control))
            {
                held[control] = Time.frameCount + 1;
            }
        }

        static bool PressedNow(object control) => held.TryGetValue(control, out int frame) && frame == Time.frameCount;

        /// <summary>
        /// An axis never set reads 0 here, where Unity throws an ArgumentException for an axis not
        /// set up. Unity's GetAxis also smooths keyboard input, which this does not.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButton(string buttonName) => held.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => PressedNow(buttonName);
        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => PressedNow(key);
        public static bool GetMouseButton(int button) => held.ContainsKey(button);

        internal static void Reset()
        {
            axes.Clear();
            held.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class AudioListener
    {
        public static float volume { get; set; }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }

    /// <summary>Kept in memory; a missing key reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public static int GetInt(string key) => (int)GetFloat(key);
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out float value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static bool isPlaying => true;

        /// <summary>
        /// Does nothing here; in a built Unity player, Quit closes the application.
        /// </summary>
        public static void Quit()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Cursor
    {
        public static bool visible { get; set; }
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) => Cursor.texture = texture;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always true here; in Unity it depends on the graphics hardware.
        /// </summary>
        public bool isSupported => true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        /// <summary>
        /// The shader is ignored here, and SetFloat only stores the value for GetFloat.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public static class Graphics
    {
        /// <summary>
        /// Empty here, whereas Unity copies source into dest through the material's shader.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        /// <summary>
        /// Centred on the transform's position, with no rotation or pivot taken into account,
        /// unlike Unity's world-space bounds.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(sprite ? sprite.bounds.size : Vector3.zero, transform.lossyScale));
    }

    public class MeshRenderer : Renderer
    {
        Material[] materialList = new Material[0];

        // A copy each way, as in Unity.
        public Material[] materials { get => (Material[])materialList.Clone(); set => materialList = (Material[])value.Clone(); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Every clip PlayOneShot played, with its volume.</summary>
        public List<(AudioClip clip, float volume)> clipsPlayed { get; } = new List<(AudioClip, float)>();

        public void Play() => isPlaying = true;
        /// <summary>
        /// The delay is ignored here and isPlaying turns true at once. It stays true until Stop,
        /// where Unity clears it when the clip ends.
        /// </summary>
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale) => clipsPlayed.Add((clip, volumeScale));
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps the state played and its bools; every state lasts one second at speed 1.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] internal float stateTime;
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float speed { get; set; } = 1;
        public string state { get; private set; }

        public void Play(string stateName) => Play(stateName, -1, 0);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateTime = normalizedTime;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = stateTime };
    }

    /// <summary>Moves by its velocity each fixed step; mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
        /// <summary>
        /// Moves the transform at once; Unity's MovePosition moves the body during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);
    }

    public class Rigidbody : Component
    {
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class Collider : Component
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Collision
    {
    }

    public static class Physics2D
    {
        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        // Maps pixels onto the orthographic view around the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Treats every camera as orthographic and unrotated; Unity's version uses the camera's
            // projection and rotation.
            float halfHeight = orthographicSize, halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 at = transform.position;
            return new Vector3(at.x + (position.x / Screen.width * 2 - 1) * halfWidth, at.y + (position.y / Screen.height * 2 - 1) * halfHeight, at.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>The text of the last label drawn.</summary>
        public static string lastLabel { get; private set; }

        public static void Label(Rect position, string text, GUIStyle style) => lastLabel = text;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        {
        }
    }
}
