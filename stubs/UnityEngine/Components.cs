// Stand-in for the Unity engine (UnityEngine): rendering, sound and animation components. They keep their values and
// record what they were told to play; nothing is drawn or heard. Animation clips come from Resources/AnimationClips.json.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => Object.FindObjectOfType<Camera>();
        public int pixelWidth => 1920;
        public int pixelHeight => 1080;
        /// <summary>Screen pixels of a world point, for an orthographic camera at this transform's position.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float ppu = pixelHeight / (2 * orthographicSize);
            var c = transform.position;
            return new Vector3(pixelWidth / 2f + (p.x - c.x) * ppu, pixelHeight / 2f + (p.y - c.y) * ppu, p.z - c.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, ignoreListenerPause;
        bool _playing;
        /// <summary>The clip of the last PlayOneShot, and every one-shot so far.</summary>
        public AudioClip lastOneShot { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying => _playing && clip != null && (ignoreListenerPause || !AudioListener.pause);
        public void Play() => _playing = true;
        public void Stop() => _playing = false;
        public void PlayOneShot(AudioClip c) { lastOneShot = c; oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) => PlayOneShot(c);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class RuntimeAnimatorController : Object
    {
        static AnimationClip[] _clips;
        /// <summary>Every clip name the game looks up, with its length, from Resources/AnimationClips.json.</summary>
        public AnimationClip[] animationClips => _clips ??= Load();
        static AnimationClip[] Load()
        {
            var file = Resources.FilePath("AnimationClips");
            if (!File.Exists(file)) return new AnimationClip[0];
            var list = JsonUtility.FromJson<ClipList>(File.ReadAllText(file));
            return list.clips.Select(c => new AnimationClip { name = c.name, length = c.length }).ToArray();
        }
        [System.Serializable] class ClipList { public List<ClipEntry> clips = new List<ClipEntry>(); }
        [System.Serializable] class ClipEntry { public string name; public float length; }
    }

    /// <summary>Records the state played and the triggers and floats set.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public string currentState { get; private set; }
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void Play(string stateName) => currentState = stateName;
        public void Play(string stateName, int layer) => currentState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => currentState = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetFloat(string name, float value) => floats[name] = value;
    }
}

namespace UnityEngine
{
    /// <summary>Named by a `using static` line only.</summary>
    public class GraphicsBuffer { }
}
