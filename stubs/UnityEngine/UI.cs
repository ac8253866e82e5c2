// Stand-ins for the Unity engine's UI components (UnityEngine.UI) and its button events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new List<Action>();

        public void AddListener(Action call) { calls.Add(call); }

        public void Invoke() { foreach (Action call in calls.ToArray()) call(); }

        /// <summary>A copied button calls the copies of the objects that the original's calls are made on.</summary>
        internal UnityEvent CopyFor(Dictionary<Object, Object> copies)
        {
            UnityEvent copy = new UnityEvent();
            foreach (Action call in calls)
                copy.calls.Add(call.Target is Object o && copies.TryGetValue(o, out Object target) ? (Action)Delegate.CreateDelegate(typeof(Action), target, call.Method) : call);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Events.UnityEvent onClick = new Events.UnityEvent();

        /// <summary>Pressable when active, enabled, interactable and inside no CanvasGroup that blocks it.</summary>
        public bool IsInteractable()
        {
            if (!isActiveAndEnabled || !interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && (!g.interactable || !g.blocksRaycasts)) return false;
            return true;
        }
    }
}
