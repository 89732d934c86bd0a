// Part of the engine stand-in: MonoBehaviour.Invoke/InvokeRepeating by method name (private included), on scaled
// time, called after Update in order of due time; dropped when the behaviour is destroyed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Invokes
    {
        private sealed class Entry
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
            internal int afterFrame;
            internal long order;
        }

        private static readonly List<Entry> entries = new List<Entry>();
        private static long counter;

        internal static void Add(MonoBehaviour owner, string method, float time, float rate)
        {
            entries.Add(new Entry
            {
                owner = owner,
                method = method,
                due = Time.scaled + time,
                rate = rate,
                afterFrame = Time.frameCount,
                order = counter++,
            });
        }

        internal static void Cancel(MonoBehaviour owner, string method)
        {
            entries.RemoveAll(e => ReferenceEquals(e.owner, owner) && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return entries.Any(e => ReferenceEquals(e.owner, owner) && e.method == method);
        }

        internal static void Run()
        {
            entries.RemoveAll(e => e.owner.destroyed);
            List<Entry> due = entries
                .Where(e => Time.frameCount > e.afterFrame && Time.scaled + Time.Epsilon >= e.due)
                .OrderBy(e => e.due)
                .ThenBy(e => e.order)
                .ToList();
            foreach (Entry e in due)
            {
                if (!entries.Contains(e) || e.owner.destroyed)
                {
                    continue;
                }
                if (e.rate > 0f)
                {
                    e.due += e.rate;
                    e.afterFrame = Time.frameCount;
                }
                else
                {
                    entries.Remove(e);
                }
                if (!EngineCore.HasMethod(e.owner, e.method))
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                EngineCore.CallMethod(e.owner, e.method);
            }
        }

        internal static void Reset()
        {
            entries.Clear();
        }
    }
}
