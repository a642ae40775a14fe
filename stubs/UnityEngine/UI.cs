// Stand-in for the Unity engine's UI, rendering, animation and audio components: each holds its
// state plainly, and what a player would see or hear is logged or shown by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        // An exception in one listener is logged and the others still run, as in Unity.
        public void Invoke()
        {
            foreach (var call in listeners.ToList())
            {
                try { call(); }
                catch (Exception e) { Engine.Log("error: onClick: " + e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        internal override Component CloneTo(GameObject target)
        {
            var copy = (Button)base.CloneTo(target);
            copy.onClick = new Events.UnityEvent();
            return copy;
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material[] materials = new Material[0];
        /// <summary>The first material; setting it replaces only that one.</summary>
        public Material material
        {
            get { return materials.FirstOrDefault(); }
            set
            {
                var copy = materials.Length == 0 ? new Material[1] : (Material[])materials.Clone();
                copy[0] = value;
                materials = copy;
            }
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Animation events by trigger: the methods that the trigger's clip calls on this object.</summary>
        public Dictionary<string, List<string>> triggerEvents = new Dictionary<string, List<string>>();

        public void SetTrigger(string name)
        {
            if (!triggerEvents.TryGetValue(name, out var events)) return;
            foreach (var method in events) Engine.SendToObject(gameObject, method);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { Engine.Log("sound: " + (clip == null ? "(none)" : clip.name)); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
}
