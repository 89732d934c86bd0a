// Stand-in for UnityMainThreadDispatcher (PimDeWitte's open-source script): other threads enqueue actions and the
// engine stand-in runs them on the main thread at the start of the next frame, in order. Instance() makes the
// dispatcher object (kept across scenes) when the scene has none; called from another thread it leaves that to the
// main thread and returns a dispatcher without an object (Enqueue needs none).
using System;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static readonly object gate = new object();
    private static readonly UnityMainThreadDispatcher detached = new UnityMainThreadDispatcher();
    private static UnityMainThreadDispatcher instance;

    static UnityMainThreadDispatcher()
    {
        Host.ResetHooks += () =>
        {
            lock (gate)
            {
                instance = null;
            }
        };
    }

    public static UnityMainThreadDispatcher Instance()
    {
        lock (gate)
        {
            if (instance == null && !EngineCore.OnMainThread)
            {
                EngineCore.RunOnMainThread(() => Instance());
                return detached;
            }
            if (instance == null)
            {
                new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
            }
            return instance;
        }
    }

    public void Enqueue(Action action)
    {
        EngineCore.RunOnMainThread(action);
    }

    private void Awake()
    {
        lock (gate)
        {
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
    }

    private void OnDestroy()
    {
        lock (gate)
        {
            if (instance == this)
            {
                instance = null;
            }
        }
    }
}
