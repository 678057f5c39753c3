// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the scene they live in and Unity's messages called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool bDestroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.bDestroyed;
        }

        //! a destroyed object compares equal to null, as in Unity
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>
        /// Clones a GameObject's hierarchy (or a component's, returning the clone's component): public
        /// fields are copied, references into the hierarchy point at the clones, and the clones get
        /// Awake and OnEnable.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // Unity can also clone an object that is neither a GameObject nor a Component, and
            // throws ArgumentException for null. In this stub the first case throws
            // InvalidCastException, and null fails later with a NullReferenceException.
            GameObject Source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> Map = new Dictionary<Object, Object>();
            GameObject Clone = Scene.CloneObject(Source, null, Map);
            Clone.name = Source.name + "(Clone)";
            Clone.transform.localPosition = Source.transform.position;
            Clone.transform.localRotation = Source.transform.rotation;
            foreach (KeyValuePair<Object, Object> Pair in Map)
            {
                if (Pair.Key is Component && !(Pair.Key is Transform))
                {
                    Scene.CopyFields((Component)Pair.Key, (Component)Pair.Value, Map);
                }
            }
            Scene.Refresh(Clone.transform);
            return Map[original];
        }

        //! destroyed at the end of the frame
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Scene.PendingDestroy.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject)
            {
                Scene.DestroyObject((GameObject)obj);
            }
            else if (obj is Component)
            {
                // Unity refuses to destroy a Transform component and logs an error. This stub
                // passes a Transform straight to DestroyComponent, which removes it.
                Scene.DestroyComponent((Component)obj);
            }
            else
            {
                obj.bDestroyed = true;
            }
        }

        //! the first active component of the type in the scene
        public static Object FindObjectOfType(Type type)
        {
            foreach (Component C in Scene.Components.ToArray())
            {
                if (type.IsInstanceOfType(C) && C && C.gameObject.InScene && C.gameObject.activeInHierarchy)
                {
                    return C;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool bActiveSelf = true;
        internal bool bPrefab;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            Scene.Objects.Add(this);
        }

        public bool activeSelf { get { return bActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                return bActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        //! in the scene: not destroyed and not part of a prefab
        internal bool InScene
        {
            get
            {
                Transform Root = transform;
                while (Root.parent != null)
                {
                    Root = Root.parent;
                }
                return !bDestroyed && !Root.gameObject.bPrefab;
            }
        }

        public void SetActive(bool value)
        {
            bActiveSelf = value;
            Scene.Refresh(transform);
        }

        public void SetActiveRecursively(bool state)
        {
            SetSelfAndChildren(transform, state);
            Scene.Refresh(transform);
        }

        static void SetSelfAndChildren(Transform T, bool state)
        {
            T.gameObject.bActiveSelf = state;
            foreach (Transform Child in T.Children)
            {
                SetSelfAndChildren(Child, state);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component C = (Component)Activator.CreateInstance(type, true);
            C.Attach(this);
            Scene.RefreshComponent(C);
            return C;
        }

        public T GetComponent<T>()
        {
            foreach (Component C in Components)
            {
                if (C is T)
                {
                    return (T)(object)C;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component C in Components)
            {
                if (type.IsInstanceOfType(C))
                {
                    return C;
                }
            }
            return null;
        }

        //! depth first, on active objects only, as in Unity
        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            Component C = GetComponent(type);
            if (C != null)
            {
                return C;
            }
            foreach (Transform Child in transform.Children)
            {
                C = Child.gameObject.GetComponentInChildren(type);
                if (C != null)
                {
                    return C;
                }
            }
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        //! the first active object in the scene with this name
        public static GameObject Find(string name)
        {
            foreach (GameObject G in Scene.Objects.ToArray())
            {
                // Unity's Find also accepts a path such as "Parent/Child". This stub only compares
                // the name, so a path matches only an object whose name contains the slashes.
                if (G.name == name && G.InScene && G.activeInHierarchy)
                {
                    return G;
                }
            }
            return null;
        }

        //! calls the method on every component of this object; inactive objects get no messages
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component C in Components.ToArray())
            {
                // Unity's SendMessage logs an error when no component has the method. Here
                // Scene.Send returns silently when it finds no method.
                Scene.Send(C, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool bAwoken;
        internal bool bStarted;
        internal bool bOnEnabled;

        public GameObject gameObject { get; private set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal void Attach(GameObject go)
        {
            gameObject = go;
            go.Components.Add(this);
            Scene.Components.Add(this);
        }

        //! whether the component itself is switched on
        internal virtual bool IsEnabledSelf { get { return true; } }

        //! the engine's own per-frame work, for engine components
        internal virtual void EngineUpdate(float dt)
        {
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
        public Animation animation { get { return gameObject.animation; } }
    }

    public class Behaviour : Component
    {
        internal bool bEnabled = true;

        public bool enabled
        {
            get
            {
                return bEnabled;
            }
            set
            {
                if (bEnabled != value)
                {
                    bEnabled = value;
                    Scene.RefreshComponent(this);
                }
            }
        }

        internal override bool IsEnabledSelf { get { return bEnabled; } }
    }

    public class MonoBehaviour : Behaviour
    {
        //! runs the routine to its first yield now, then on with the frames
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine C = new Coroutine(this, routine);
            Scene.Coroutines.Add(C);
            // Unity refuses to start a coroutine on an inactive GameObject, logs an error and
            // returns null. This stub starts it and runs it to its first yield, and Host only ends
            // it on the next frame.
            C.Advance();
            return C;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        readonly IEnumerator Routine;
        internal float ResumeTime;
        internal bool bDone;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
        }

        internal void Advance()
        {
            if (!Routine.MoveNext())
            {
                bDone = true;
                return;
            }
            WaitForSeconds Wait = Routine.Current as WaitForSeconds;
            // Any value other than WaitForSeconds resumes on the next frame, including a yielded
            // Coroutine. Unity would instead wait for a yielded Coroutine to finish.
            ResumeTime = Time.time + (Wait != null ? Wait.Seconds : 0f);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    /// <summary>
    /// The scene: every object and component, the messages Unity sends them by name, and the
    /// bookkeeping of the frame loop that Host drives.
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Object> PendingDestroy = new List<Object>();

        static readonly Dictionary<string, MethodInfo> Methods = new Dictionary<string, MethodInfo>();

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string Key = type.FullName + ":" + name + ":" + argCount;
            MethodInfo Found;
            if (Methods.TryGetValue(Key, out Found))
            {
                return Found;
            }
            for (Type T = type; T != null && Found == null; T = T.BaseType)
            {
                foreach (MethodInfo M in T.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (M.Name == name && M.GetParameters().Length == argCount)
                    {
                        Found = M;
                        break;
                    }
                }
            }
            Methods[Key] = Found;
            return Found;
        }

        //! calls a message by name
        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo M = FindMethod(c.GetType(), name, arg == null ? 0 : 1) ?? FindMethod(c.GetType(), name, arg == null ? 1 : 0);
            if (M == null)
            {
                return;
            }
            object[] Args = M.GetParameters().Length == 0 ? null : new object[] { arg };
            try
            {
                M.Invoke(c, Args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a message and goes on with the other scripts.
                // This stub rethrows it, which stops the caller, for example Host.Step, partway
                // through the frame.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static bool CanRun(Component c)
        {
            return Application.isPlaying || c.GetType().IsDefined(typeof(ExecuteInEditMode), true);
        }

        //! Awake once the object is first active, then OnEnable / OnDisable as its state changes
        internal static void RefreshComponent(Component c)
        {
            if (c.bDestroyed)
            {
                return;
            }
            GameObject G = c.gameObject;
            bool bRuns = G.InScene && G.activeInHierarchy && CanRun(c);
            if (bRuns && !c.bAwoken)
            {
                c.bAwoken = true;
                Send(c, "Awake");
            }
            bool bOn = bRuns && !c.bDestroyed && G.activeInHierarchy && c.IsEnabledSelf;
            if (bOn && !c.bOnEnabled)
            {
                c.bOnEnabled = true;
                Send(c, "OnEnable");
            }
            else if (!bOn && c.bOnEnabled)
            {
                c.bOnEnabled = false;
                Send(c, "OnDisable");
            }
        }

        //! parents first, each component in order
        internal static void Refresh(Transform t)
        {
            foreach (Component C in t.gameObject.Components.ToArray())
            {
                RefreshComponent(C);
            }
            foreach (Transform Child in t.Children.ToArray())
            {
                Refresh(Child);
            }
        }

        internal static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject Clone = new GameObject(source.name);
            Clone.bActiveSelf = source.bActiveSelf;
            map[source] = Clone;
            map[source.transform] = Clone.transform;
            Clone.transform.AttachTo(parent);
            Clone.transform.localPosition = source.transform.localPosition;
            Clone.transform.localRotation = source.transform.localRotation;
            Clone.transform.localScale = source.transform.localScale;
            foreach (Component C in source.Components)
            {
                if (C is Transform)
                {
                    continue;
                }
                Component Copy = (Component)Activator.CreateInstance(C.GetType(), true);
                Copy.Attach(Clone);
                map[C] = Copy;
            }
            foreach (Transform Child in source.transform.Children)
            {
                CloneObject(Child.gameObject, Clone.transform, map);
            }
            return Clone;
        }

        internal static void CopyFields(Component source, Component clone, Dictionary<Object, Object> map)
        {
            for (Type T = source.GetType(); T != typeof(Component) && T != null; T = T.BaseType)
            {
                foreach (FieldInfo F in T.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unity's Instantiate copies serialized state. That includes private
                    // [SerializeField] fields, skips [NonSerialized] ones and gives lists and
                    // non-Object arrays fresh copies. This stub copies public fields only and
                    // shares every value that Remap does not map.
                    if (F.IsPublic)
                    {
                        F.SetValue(clone, Remap(F.GetValue(source), map));
                    }
                }
            }
            if (source is Behaviour)
            {
                ((Behaviour)clone).bEnabled = ((Behaviour)source).bEnabled;
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object O = value as Object;
            Object Mapped;
            if (!ReferenceEquals(O, null) && map.TryGetValue(O, out Mapped))
            {
                return Mapped;
            }
            Array A = value as Array;
            if (A != null && typeof(Object).IsAssignableFrom(A.GetType().GetElementType()))
            {
                Array Copy = Array.CreateInstance(A.GetType().GetElementType(), A.Length);
                for (int i = 0; i < A.Length; i++)
                {
                    Copy.SetValue(Remap(A.GetValue(i), map), i);
                }
                return Copy;
            }
            return value;
        }

        internal static void DestroyComponent(Component c)
        {
            if (c.bDestroyed)
            {
                return;
            }
            if (c.bOnEnabled)
            {
                c.bOnEnabled = false;
                Send(c, "OnDisable");
            }
            // Unity also sends OnDestroy to a component that has been awoken. This stub sends only
            // OnDisable.
            c.bDestroyed = true;
            c.gameObject.Components.Remove(c);
            Components.Remove(c);
        }

        internal static void DestroyObject(GameObject g)
        {
            if (g.bDestroyed)
            {
                return;
            }
            foreach (Transform Child in g.transform.Children.ToArray())
            {
                DestroyObject(Child.gameObject);
            }
            foreach (Component C in g.Components.ToArray())
            {
                if (!(C is Transform))
                {
                    DestroyComponent(C);
                }
            }
            g.transform.AttachTo(null);
            g.bDestroyed = true;
            g.transform.bDestroyed = true;
            Components.Remove(g.transform);
            Objects.Remove(g);
        }
    }
}
