// Stand-in for UnityMainThreadDispatcher (PimDeWitte's open-source script): other threads enqueue actions and the
// dispatcher runs them on the main thread in its Update, in order. Instance() makes the dispatcher object (kept
// across scenes) when the scene has none. The queue is cleared when the host resets.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static readonly object gate = new object();
    private static readonly Queue<Action> queue = new Queue<Action>();
    private static UnityMainThreadDispatcher instance;

    static UnityMainThreadDispatcher()
    {
        Host.ResetHooks += () =>
        {
            lock (gate)
            {
                queue.Clear();
                instance = null;
            }
        };
    }

    public static UnityMainThreadDispatcher Instance()
    {
        lock (gate)
        {
            if (instance == null)
            {
                new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
            }
            return instance;
        }
    }

    public void Enqueue(Action action)
    {
        lock (gate)
        {
            queue.Enqueue(action);
        }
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

    private void Update()
    {
        Action[] actions;
        lock (gate)
        {
            actions = queue.ToArray();
            queue.Clear();
        }
        foreach (Action action in actions)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                EngineCore.ReportException(e);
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
