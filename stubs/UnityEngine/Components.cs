// Stand-in for the engine (not the engine itself): plain components. Nothing is drawn or heard; each keeps
// the state the scripts set, and sounds played once are written to the log.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are ignored and no pixels are kept. The engine's texture has the
        /// given size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0;
        public void SetTextureOffset(string property, Vector2 offset) => offsets[property] = offset;
        public Vector2 GetTextureOffset(string property) => offsets.TryGetValue(property, out var v) ? v : Vector2.zero;
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = { new Material() };
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class AnimationClip : Object { }

    public class AnimationState
    {
        public float speed = 1;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    // Clips are only names: playing one records it, nothing moves.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public string playing;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState();
            this.clip = this.clip ?? clip;
        }

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        public bool Play(string animation, PlayMode mode)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }

        public void Stop(string name)
        {
            if (playing == name) playing = null;
        }

        public bool IsPlaying(string name) => playing == name;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop is called, because no clip ever runs out here. On the
        /// engine it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Log("sound: " + (clip == null ? "none" : clip.name));
        /// <summary>
        /// This only writes a log line. The engine creates a temporary object that plays the clip
        /// at the given point.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Log("sound: " + (clip == null ? "none" : clip.name) + " at " + position);
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        /// <summary>
        /// The body is empty, so nothing is drawn, unlike the engine's GUI.DrawTexture.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000;

        // The enabled camera on an active object tagged MainCamera.
        public static Camera main => Host.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1;
    }
}
