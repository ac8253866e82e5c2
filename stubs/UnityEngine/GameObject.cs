// Stand-in for the Unity engine's GameObject: components, activation, tags, layers and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed, prefab, kept, pendingDestroy;
        bool active = true;

        /// <summary>
        /// This stub accepts any string. Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform t = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
            foreach (Type type in types)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        internal override bool Dead { get { return destroyed; } }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>
        /// Compares each object's whole name only. Unity's Find also treats a name containing '/'
        /// as a path through the hierarchy, which this stub does not.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
                if (go.name == name && go.activeInHierarchy && !go.destroyed) return go;
            return null;
        }
    }
}
