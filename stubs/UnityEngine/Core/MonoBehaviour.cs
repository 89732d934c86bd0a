// Stand-in for UnityEngine.MonoBehaviour: the base of game scripts. Coroutines and Invoke by name (private methods
// included) run on the engine stand-in's frames; see EngineCore for the lifecycle.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableCalled;

        public MonoBehaviour()
        {
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            object result = EngineCore.CallMethod(this, methodName);
            if (result is IEnumerator routine)
            {
                return Coroutines.Start(this, routine, methodName);
            }
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine?.Stop();
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Coroutines.StopWhere(c => ReferenceEquals(c.owner, this) && c.root == routine);
        }

        public void StopCoroutine(string methodName)
        {
            Coroutines.StopWhere(c => ReferenceEquals(c.owner, this) && c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopWhere(c => ReferenceEquals(c.owner, this));
        }

        public void Invoke(string methodName, float time)
        {
            Invokes.Add(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A negative repeat rate gives a single call here with no error, unlike Unity, which
            // throws for any nonzero rate of 0.00001 or less.
            Invokes.Add(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Invokes.Cancel(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Invokes.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
