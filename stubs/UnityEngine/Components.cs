// Stand-ins for the Unity engine's built-in components: colliders, renderers, camera, canvas, sound, particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        Vector3 HalfSize
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2f;
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }

        internal Vector3 Min { get { return transform.TransformPoint(center) - HalfSize; } }
        internal Vector3 Max { get { return transform.TransformPoint(center) + HalfSize; } }
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }

        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Bounds
    {
        public Vector3 center, size;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>The renderer's size before scale; its bounds are this times the object's scale, centred on it.</summary>
        public Vector3 size = Vector3.one;
        Material instance;

        public Bounds bounds
        {
            get { return new Bounds { center = transform.position, size = Vector3.Scale(size, transform.lossyScale) }; }
        }

        public Material material { get { return instance ?? (instance = new Material()); } set { instance = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public int clears;

        public void Clear() { clears++; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool isPlaying { get; private set; }

        void Sound(AudioClip played)
        {
            if (!mute && played != null) Console.WriteLine("[sound] " + name + ": " + played.name);
        }

        public void Play()
        {
            // isPlaying stays true here until Stop is called, unlike Unity, where it turns false
            // once a non-looping clip has played to its end.
            isPlaying = clip != null;
            Sound(clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip played) { Sound(played); }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        double stopsAt = -1;

        public void Play() { stopsAt = Time.now + duration; }

        public void Stop() { stopsAt = -1; }

        /// <summary>
        /// The system counts as alive for exactly duration seconds after Play. Unity's IsAlive also
        /// counts particles that are still alive, and a looping system stays alive while it plays.
        /// </summary>
        public bool IsAlive() { return Time.now < stopsAt; }
    }
}
