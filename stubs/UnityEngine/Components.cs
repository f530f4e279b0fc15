// Stand-in for the Unity engine (UnityEngine): rendering, sound and animation components. They keep their values and
// record what they were told to play; nothing is drawn or heard. Animation clips come from Resources/AnimationClips.json;
// a clip's only curves here switch named child objects on for a span of it (the melee hit boxes); its events call the
// object's scripts.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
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
        public void Play() { }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool ignoreListenerPause;
        bool _playing;
        /// <summary>The clip of the last PlayOneShot.</summary>
        public AudioClip lastOneShot { get; private set; }
        public bool isPlaying => _playing && clip != null && (ignoreListenerPause || !AudioListener.pause);
        public void Play() => _playing = true;
        public void PlayOneShot(AudioClip c) => lastOneShot = c;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AnimationClip : Object
    {
        public float length;
        /// <summary>Child objects (paths under the animator) that the clip's curves switch on from _from
        /// seconds into it to _to (where set) or until another clip plays.</summary>
        internal List<string> _active = new List<string>();
        internal float _from, _to;
        /// <summary>Its animation events, by time.</summary>
        internal List<ClipEvent> _events = new List<ClipEvent>();
    }

    /// <summary>An animation event: time seconds into the clip, the method of that name on the scripts of the animator's
    /// object, given the float where it takes one.</summary>
    [System.Serializable] class ClipEvent { public string function; public float time; public float @float; }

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
            return list.clips.Select(c => new AnimationClip { name = c.name, length = c.length, _active = c.active, _from = c.from, _to = c.to, _events = c.events.OrderBy(e => e.time).ToList() }).ToArray();
        }
        [System.Serializable] class ClipList { public List<ClipEntry> clips = new List<ClipEntry>(); }
        [System.Serializable] class ClipEntry { public string name; public float length; public List<string> active = new List<string>(); public float from, to; public List<ClipEvent> events = new List<ClipEvent>(); }
    }

    /// <summary>Records the state played and the floats set; the played clip switches its child objects on and calls its events.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController = new RuntimeAnimatorController();
        public string currentState { get; private set; }
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>Playing the state already playing goes on with it; a new one switches the clip.</summary>
        public void Play(string stateName) { if (stateName != currentState) F_Switch(stateName); }
        public void Play(string stateName, int layer, float normalizedTime) => F_Switch(stateName);
        /// <summary>A trigger leads to the state of its name, where the controller has such a clip.</summary>
        public void SetTrigger(string name) { if (F_Clip(name) != null) F_Switch(name); }
        AnimationClip F_Clip(string name) => runtimeAnimatorController.animationClips.FirstOrDefault(c => c.name == name);
        float _time;
        int _next;
        readonly List<string> _on = new List<string>();
        /// <summary>The objects the old clip switched on go back off (their default); the new clip starts.</summary>
        void F_Switch(string stateName)
        {
            foreach (var path in _on) F_Child(path)?.SetActive(false);
            _on.Clear();
            currentState = stateName;
            _time = 0;
            _next = 0;
            F_Tick(0);
        }
        /// <summary>The animation step of a frame: the clip's events passed (once the object is in the scene) and its
        /// switches that start or end now.</summary>
        internal void F_Tick(float dt)
        {
            var clip = F_Clip(currentState);
            if (clip == null) return;
            _time += dt * speed;
            for (; _next < clip._events.Count && clip._events[_next].time <= _time && gameObject.activeInHierarchy; _next++)
                foreach (var m in gameObject._components.OfType<MonoBehaviour>().ToList()) EngineLoop.Send(m, clip._events[_next].function, clip._events[_next].@float);
            bool on = _time >= clip._from && (clip._to <= 0 || _time < clip._to);
            foreach (var path in clip._active)
                if (on != _on.Contains(path))
                {
                    F_Child(path)?.SetActive(on);
                    if (on) _on.Add(path); else _on.Remove(path);
                }
        }
        GameObject F_Child(string path)
        {
            var t = transform;
            foreach (var part in path.Split('/')) if ((t = t._children.FirstOrDefault(c => c.name == part && !c._destroyed)) == null) return null;
            return t.gameObject;
        }
        public void SetFloat(string name, float value) => floats[name] = value;
    }
}

namespace UnityEngine
{
    /// <summary>Named by a `using static` line only.</summary>
    public class GraphicsBuffer { }
}
