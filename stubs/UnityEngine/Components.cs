// A stand-in for the Unity engine, not the engine: no renderer, sound or physics runs here. Sprites,
// colliders and the camera are boxes in the world, and the animator only counts its clip's time.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material
    {
        public void SetTexture(string name, Texture value) { }
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;

        public Material material { get { return instance ?? (instance = new Material()); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>A unit square at its position.</summary>
        public Bounds bounds { get { return new Bounds(transform.position, new Vector3(1, 1, 0)); } }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    /// <summary>Its clip plays for length seconds while it is active.</summary>
    public class Animator : Behaviour
    {
        public float length = 1;
        internal float time;

        public void SetBool(string name, bool value) { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = time / length };
        }
    }

    /// <summary>A box of size around its position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.enabled
                && Math.Abs(point.x - c.transform.position.x) <= c.size.x / 2
                && Math.Abs(point.y - c.transform.position.y) <= c.size.y / 2);
        }
    }

    /// <summary>An orthographic camera on a screen 600 pixels high.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 1.5f;

        public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + (p - new Vector3(300 * aspect, 300, 0)) * (orthographicSize / 300);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return (p - transform.position) * (300 / orthographicSize) + new Vector3(300 * aspect, 300, 0);
        }
    }

    public enum KeyCode { Escape }

    /// <summary>What the host presses for the next frame.</summary>
    public static class Input
    {
        internal static bool mouseUp, escape;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: it says which clip it would play.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("AudioSource plays " + clip.name); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class HideInInspectorAttribute : Attribute { }

    public class SpaceAttribute : Attribute { }
}
