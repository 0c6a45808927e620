// A stand-in for the Unity engine, not the engine: sound, text, lights, cameras, meshes and
// materials as plain values that the host can read back. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Empty in this stub: none of Unity's light settings, such as intensity or color, exist here.
    /// </summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of that length.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }

    public class AudioSource : Behaviour
    {
        float playedTime;
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playedTime = 0;
        }

        internal void Advance(float deltaTime)
        {
            playedTime += deltaTime;
            isPlaying = isPlaying && (loop || clip != null && playedTime < clip.length);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
    }

    public class RenderTexture : Object
    {
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    /// <summary>
    /// Empty in this stub: a Mesh holds no vertices or triangles as Unity's does, so the tests can
    /// only compare meshes by reference.
    /// </summary>
    public class Mesh : Object
    {
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.GetValueOrDefault(name);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>The overlay's intensity only; the image effect itself is not drawn.</summary>
    public class ScreenOverlay : UnityEngine.MonoBehaviour
    {
        public float intensity = 1;
    }
}
