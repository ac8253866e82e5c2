// Stand-in for the Unity engine's UnityEngine.Object: names, destruction and the "destroyed equals null" rule.
using System;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal virtual bool Dead { get { return false; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !(o is null) && !o.Dead; }

        /// <summary>
        /// Compares references only. Unity's Equals follows the == rule, so a destroyed object
        /// equals null there but not here.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static void Destroy(Object o) { Engine.Destroy(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = Engine.Clone(source, parent, position, rotation);
            if (original is GameObject) return (T)(Object)copy;
            int index = source.components.IndexOf((Component)(Object)original);
            return (T)(Object)copy.components[index];
        }
    }
}
