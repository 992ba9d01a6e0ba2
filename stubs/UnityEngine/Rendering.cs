// Stand-in for Unity's rendering, animation and audio components (Renderer, Material, Texture2D, RenderTexture,
// Sprite, Camera, ParticleSystem, Animator, AudioSource, AudioListener, GUIText, CanvasGroup, AudioMixer). There is
// no renderer or sound: each is a plain holder of what code sets. An Animator can be given clip events by the
// host, as an animation clip carries them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        /// <summary>Offsets by property name or by id; no id is tied to a name, as nothing here asks Shader for one.</summary>
        private readonly Dictionary<object, Vector2> offsets = new Dictionary<object, Vector2>();

        public Material(string name) { this.name = name; }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 GetTextureOffset(string name) => Offset(name);
        public Vector2 GetTextureOffset(int nameID) => Offset(nameID);
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public void SetTextureOffset(int nameID, Vector2 value) => offsets[nameID] = value;
        private Vector2 Offset(object key) => offsets.TryGetValue(key, out Vector2 offset) ? offset : Vector2.zero;
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>No pixels are kept: there is nothing rendered to read.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Default = 7 }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class Sprite : Object { }

    public sealed class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        /// <summary>Nothing is drawn.</summary>
        public void Render() { }
    }

    public sealed class ParticleSystem : Component
    {
        public Color startColor { get; set; }
        public float playbackSpeed { get; set; } = 1f;

        /// <summary>The number of particles emitted so far.</summary>
        public int particleCount { get; private set; }

        public void Emit(int count) => particleCount += count;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly List<ClipEvent> clipEvents = new List<ClipEvent>();

        [Serializable]
        private class ClipEvent
        {
            public string parameter;
            public float length;
            public string function;
            public bool playing;
        }

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
            if (value == 0) return;
            foreach (ClipEvent clip in clipEvents)
            {
                if (clip.parameter != name || clip.playing) continue;
                clip.playing = true;
                Play(clip, clip.length, Engine.GameTime);
            }
        }

        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;

        /// <summary>
        /// Gives the animator a clip: when the int parameter is set to a non-zero value, the clip plays, and once
        /// its length of game time has passed while the animator is enabled, the function is sent to its object.
        /// </summary>
        public void AddClipEvent(string parameter, float length, string function)
            => clipEvents.Add(new ClipEvent { parameter = parameter, length = length, function = function });

        private void Play(ClipEvent clip, double remaining, double last)
        {
            double now = Engine.GameTime;
            if (enabled && gameObject.activeInHierarchy) remaining -= now - last;
            if (remaining > 1e-6)
            {
                Engine.After(0, () => { if (!destroyed) Play(clip, remaining, now); });
                return;
            }
            clip.playing = false;
            gameObject.SendMessage(clip.function);
        }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; } = true;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool isPlaying { get; private set; }

        /// <summary>The number of times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public class GUIElement : Behaviour { }

    public sealed class GUIText : GUIElement
    {
        public string text { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>Only exposed parameters can be set: the host exposes them.</summary>
        public void Expose(string name, float value) => parameters[name] = value;

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!parameters.ContainsKey(name)) return false;
            parameters[name] = value;
            return true;
        }
    }
}
