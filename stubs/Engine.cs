// Stand-in for the Unity player loop: the one static entry that runs a frame, and the engine's
// lists of objects, coroutines and pending calls. Plain: no rendering, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where the stand-in writes its one line a sound, animation, shown or hidden object,
        /// scene load, quit or stored achievement, and Debug.Log's messages.</summary>
        public static TextWriter Output = Console.Out;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string methodName, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static int frameCount;

        internal static void Print(string line) => Output.WriteLine(line);

        /// <summary>Runs one frame of the given length in unscaled seconds.</summary>
        public static void RunFrame(float seconds)
        {
            frameCount++;
            // Any frame length passes straight into deltaTime here, while Unity caps it at
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;

            // Awake and OnEnable of components added since the last frame run here, at the start
            // of the next frame, while Unity calls them inside AddComponent on an active object.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.pending))
            {
                b.pending = false;
                if (b.gameObject.activeInHierarchy && !b.gameObject.destroyed)
                {
                    b.Wake();
                }
            }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awoken && !b.started && Runs(b) && b.gameObject.destroyAt == null))
            {
                b.started = true;
                Call(b, "Start");
            }
            Input.NextFrame();
            // Physics takes one step per frame using the frame's deltaTime, while Unity runs fixed
            // steps of fixedDeltaTime, which can mean none or several in one frame.
            Physics2D.Step();
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
            {
                if (Runs(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine c in coroutines.Where(c => c.startFrame < frameCount && Time.Due(c.resumeAt)).ToList())
            {
                if (coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            foreach (var invoke in invokes.Where(i => Time.Due(i.at)).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.gameObject.destroyed)
                {
                    invoke.owner.CallByName(invoke.methodName, null);
                }
            }
            DestroyObjects(objects.Where(o => o.destroyAt != null && Time.Due(o.destroyAt.Value)).ToList());
            SceneManagement.SceneManager.LoadPending();
        }

        /// <summary>Destroys every object and forgets all engine state, for a new run in one process.</summary>
        public static void Reset()
        {
            DestroyObjects(objects.ToList());
            coroutines.Clear();
            invokes.Clear();
            Physics2D.Clear();
            Input.Clear();
            Time.timeScale = 1;
            Time.now = 0;
            SceneManagement.SceneManager.Clear();
            Steamworks.SteamUserStats.Clear();
        }

        static List<MonoBehaviour> Behaviours() => components.OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.destroyed;

        internal static void DestroyObjects(List<GameObject> doomed)
        {
            List<GameObject> all = doomed.SelectMany(o => o.transform.Subtree()).Select(t => t.gameObject).Distinct().ToList();
            Physics2D.EndPairs(all);
            foreach (GameObject o in all)
            {
                o.destroyed = true;
                objects.Remove(o);
                components.RemoveAll(c => c.gameObject == o);
                coroutines.RemoveAll(c => c.owner.gameObject == o);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startFrame = frameCount };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Print("Exception: " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.startFrame = frameCount;
            // Any yielded value other than WaitForSeconds resumes on the next frame. This includes
            // a yielded Coroutine, which in Unity makes the caller wait until that coroutine ends.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : Time.now;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string methodName)
        {
            if (!methods.TryGetValue((type, methodName), out MethodInfo found))
            {
                methods[(type, methodName)] = found = Lookup(type, methodName);
            }
            return found;
        }

        static MethodInfo Lookup(Type type, string methodName)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        internal static object Call(MonoBehaviour b, string methodName)
        {
            MethodInfo m = FindMethod(b.GetType(), methodName);
            return m == null ? null : Call(b, m, null);
        }

        // As in Unity, an exception in a message is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Print("Exception: " + e.InnerException);
                return null;
            }
        }

        // What Unity's serializer leaves in a scene: null strings, arrays and [Serializable] classes
        // in public and [SerializeField] fields are filled.
        internal static void SetSerializedDefaults(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
                    {
                        continue;
                    }
                    object value = f.GetValue(target);
                    if (value == null && f.FieldType == typeof(string))
                    {
                        f.SetValue(target, "");
                    }
                    else if (value == null && f.FieldType.IsArray)
                    {
                        f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    }
                    else if (value == null && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && !f.FieldType.IsSubclassOf(typeof(Object)))
                    {
                        f.SetValue(target, Activator.CreateInstance(f.FieldType));
                    }
                    else if (value is string[] strings)
                    {
                        for (int i = 0; i < strings.Length; i++)
                        {
                            strings[i] ??= "";
                        }
                    }
                }
            }
        }
    }
}
