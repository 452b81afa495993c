// Stand-in for Unity's MonoBehaviour: lifecycle messages, coroutines, Invoke and calls by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool pending, awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
            }
            if (enabled && gameObject.activeInHierarchy)
            {
                Engine.Call(this, "OnEnable");
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => CallByName(methodName, null) as Coroutine;

        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.owner == this && c.routine == routine);

        public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.methodName == methodName);

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.now + time));

        // Calls the named method, private too; one that returns IEnumerator runs as a coroutine.
        internal object CallByName(string methodName, object value)
        {
            MethodInfo method = Engine.FindMethod(GetType(), methodName);
            // A missing method is skipped silently here, while Unity logs an error when Invoke
            // finds no such method.
            if (method == null)
            {
                return null;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            object result = Engine.Call(this, method, args);
            return result is IEnumerator routine ? Engine.Start(this, routine, methodName) : null;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal double resumeAt;
        internal int startFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
