// Stand-in for the Unity engine's player loop. The host-facing part: register scene builders, load a
// scene, step frames, press a key or scroll, make prefabs, name layers, and reset everything for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        static int building;
        static string pendingScene;

        public const float FrameTime = 1f / 60f;

        /// <summary>The name of the scene loaded last.</summary>
        public static string SceneName { get; private set; }

        /// <summary>Every live scene object, in the order it was created.</summary>
        public static IEnumerable<GameObject> SceneObjects { get { return objects.ToArray(); } }

        public static void AddScene(string name, Action build) { builders[name] = build; }

        public static void NameLayer(string name, int index) { layers[name] = index; }

        /// <summary>Loads a scene at once, as at the end of a frame.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = name;
            EndFrame();
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Marks a hierarchy built by the host as a prefab: it lives outside any scene.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject go in Hierarchy(root))
            {
                go.prefab = true;
                objects.Remove(go);
                foreach (Component c in go.components)
                    if (c is MonoBehaviour b) behaviours.Remove(b);
            }
            return root;
        }

        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        public static void Scroll(float y) { Input.scroll = new Vector2(0f, y); }

        /// <summary>Runs whole frames for this many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Forgets every object (now destroyed, with no calls), scene, timer, tween, message and setting; player preferences go to the file given, or stay in memory.</summary>
        public static void Reset(string playerPrefsFile)
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear();
            builders.Clear(); touching.Clear(); layers.Clear();
            building = 0; pendingScene = null; SceneName = null;
            Time.Reset(); Input.Clear(); PlayerPrefs.Open(playerPrefsFile);
            Random.generator = new System.Random(1);
            DG.Tweening.DOTween.tweens.Clear();
            com.ootii.Messages.MessageDispatcher.Reset();
            InControl.InputManager.Reset();
            EasyMobile.RuntimeManager.Reset();
            Firebase.RemoteConfig.FirebaseRemoteConfig.Reset();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.enabledCalled && !b.started && !b.gameObject.pendingDestroy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs once per frame, at the frame's step, and LateUpdate is never
            // called. Unity runs FixedUpdate on its own fixed timestep, zero or more times a
            // frame, and calls LateUpdate after Update every frame.
            CallAll("FixedUpdate");
            Physics();
            CallAll("Update");
            RunTimers();
            DG.Tweening.DOTween.Step(FrameTime);
            com.ootii.Messages.MessageDispatcher.Tick();
            EndFrame();
        }

        static void EndFrame()
        {
            DestroyPending();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject go in objects.ToArray())
                    if (!go.kept && go.transform.parent == null) Destroy(go);
                DestroyPending();
                SceneName = name;
                building++;
                builders[name]();
                building--;
                foreach (GameObject go in objects.ToArray()) RefreshOne(go);
                DestroyPending();
            }
            Input.Clear();
            InControl.InputManager.EndFrame();
        }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && b.enabledCalled && !b.gameObject.destroyed) Call(b, method);
        }

        internal static void Call(MonoBehaviour b, string method, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                methods[(type, method)] = info;
            }
            // A method that does not exist is skipped without a word, while Unity's Invoke logs
            // that the method could not be called.
            if (info == null) return;
            try { info.Invoke(b, info.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(method + " of " + type.Name + " on " + b.name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> all = new List<GameObject> { root };
            for (int i = 0; i < all.Count; i++)
                foreach (Transform child in all[i].transform.children) all.Add(child.gameObject);
            return all;
        }

        /// <summary>Brings an object and its children's behaviours in line with their activation: Awake, OnEnable, OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go)) RefreshOne(g);
        }

        static void RefreshOne(GameObject go)
        {
            if (building > 0 || go.prefab || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                bool active = go.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                if (go.destroyed) return;
                if (active && b.enabled && !b.enabledCalled)
                {
                    b.enabledCalled = true;
                    Call(b, "OnEnable");
                }
                else if ((!active || !b.enabled) && b.enabledCalled)
                {
                    b.enabledCalled = false;
                    Call(b, "OnDisable");
                }
            }
        }

        internal static void Destroy(Object o)
        {
            // Destroying a component takes down its whole object here, unlike Unity, where only
            // that component is removed.
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go is null || go.destroyed || go.pendingDestroy) return;
            go.pendingDestroy = true;
            toDestroy.Add(go);
        }

        static void DestroyPending()
        {
            while (toDestroy.Count > 0)
            {
                GameObject go = toDestroy[0];
                toDestroy.RemoveAt(0);
                if (go.destroyed) continue;
                List<GameObject> all = Hierarchy(go);
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                foreach (GameObject g in all)
                    foreach (Component c in g.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b) behaviours.Remove(b);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
        }

        /// <summary>Copies a hierarchy: objects, transforms, components and their fields, with references inside it pointing at the copies.</summary>
        internal static GameObject Clone(GameObject source, Transform parent, Vector3 position, Quaternion rotation)
        {
            List<GameObject> originals = Hierarchy(source);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            building++;
            foreach (GameObject original in originals)
            {
                GameObject copy = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = original.tag, layer = original.layer };
                if (!original.activeSelf) copy.SetActive(false);
                map[original] = copy;
                map[original.transform] = copy.transform;
                Transform t = copy.transform;
                t.localPosition = original.transform.localPosition;
                t.localRotation = original.transform.localRotation;
                t.localScale = original.transform.localScale;
                if (original.transform is RectTransform rect) ((RectTransform)t).anchoredPosition = rect.anchoredPosition;
                if (original != source) t.SetParent((Transform)map[original.transform.parent.gameObject.transform], false);
                foreach (Component c in original.components)
                    if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
            }
            foreach (GameObject original in originals)
                foreach (Component c in original.components)
                    if (!(c is Transform)) CopyFields(c, (Component)map[c], map);
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.SetParent(parent, false);
            root.transform.position = position;
            root.transform.rotation = rotation;
            building--;
            Refresh(root);
            return root;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool standIn = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                {
                    if (!standIn && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // Lists, arrays and other values that are not engine objects are copied as
                    // references, so the copy shares them with its source. Unity's Instantiate
                    // gives the copy its own serialized lists and arrays, and it leaves fields it
                    // cannot serialize at their initial values.
                    object value = f.GetValue(from);
                    if (value is Object o && !(o is null) && map.TryGetValue(o, out Object mapped)) value = mapped;
                    if (value is Events.UnityEvent e) value = e.CopyFor(map);
                    f.SetValue(to, value);
                }
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            if (Advance(c)) coroutines.Add(c);
            return c;
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError("Coroutine of " + c.owner.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
                return false;
            }
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds - 1e-6 : Time.now + 1e-6;
            return true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.now + time - 1e-6, repeat = repeat });
        }

        static void RunTimers()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (Time.now >= c.resumeAt && coroutines.Contains(c) && !Advance(c)) coroutines.Remove(c);
            }
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (Time.now < i.due || !invokes.Contains(i)) continue;
                if (i.repeat < 0f) invokes.Remove(i); else i.due += i.repeat;
                Call(i.owner, i.method);
            }
        }

        /// <summary>
        /// Only enabled BoxColliders take part here, compared as axis-aligned boxes that ignore
        /// rotation, and no Rigidbody is needed. Unity turns boxes with their transform, handles
        /// other collider shapes, and sends collision messages only when a Rigidbody is involved.
        /// </summary>
        static void Physics()
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is BoxCollider box && box.enabled) boxes.Add(box);
            Vector3[] mins = boxes.ConvertAll(b => b.Min).ToArray(), maxs = boxes.ConvertAll(b => b.Max).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                Vector3 aMin = mins[i], aMax = maxs[i];
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].gameObject == boxes[j].gameObject) continue;
                    Vector3 bMin = mins[j], bMax = maxs[j];
                    if (aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y && aMin.z < bMax.z && bMin.z < aMax.z)
                    {
                        now.Add((boxes[i], boxes[j]));
                        if (!touching.Contains((boxes[i], boxes[j]))) entered.Add((boxes[i], boxes[j]));
                    }
                }
            }
            touching = now;
            // Only OnCollisionEnter is sent, while Unity also sends OnCollisionStay and
            // OnCollisionExit.
            foreach ((Collider a, Collider b) in entered)
            {
                Contact(a, b);
                Contact(b, a);
            }
        }

        static void Contact(Collider self, Collider other)
        {
            // A contact is reported to both sides, though the first side's call may deactivate the other.
            if (!self.enabled || !self.gameObject.activeInHierarchy) return;
            Collision collision = new Collision(other);
            foreach (Component c in self.gameObject.components.ToArray())
                if (c is MonoBehaviour b) Call(b, "OnCollisionEnter", collision);
        }
    }
}
