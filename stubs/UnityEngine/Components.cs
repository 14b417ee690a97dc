// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, coroutines and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

internal interface IEngineTick
{
    void Tick(float deltaTime);
}

public class Component : Object
{
    [NotCopied] internal GameObject go;
    [NotCopied] internal bool awoken;
    [NotCopied] internal bool live;
    [NotCopied] internal bool started;

    public GameObject gameObject => go;

    public Transform transform => go?.transformField;

    public override string name
    {
        get { return go != null ? go.name : base.name; }
        set
        {
            if (go != null) go.name = value;
            else base.name = value;
        }
    }

    public string tag { get => go.tag; set => go.tag = value; }

    public bool CompareTag(string tag) => go.CompareTag(tag);

    public T GetComponent<T>() => go.GetComponent<T>();

    public Component GetComponent(Type type) => go.GetComponent(type);

    public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);

    public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);

    public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        => go.SendMessage(methodName, value, options);

    public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);

    public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        => go.BroadcastMessage(methodName, parameter, options);

    public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, null, options);

    // ---- Engine side ----

    internal virtual bool EnabledSelf => true;

    internal virtual void OnEngineEnable() { }

    internal virtual void OnEngineDisable() { }

    internal virtual void AfterClone(Component original) { }

    internal void RefreshState()
    {
        if (destroyed || go == null) return;
        bool active = go.activeInHierarchy;
        if (active && !awoken)
        {
            awoken = true;
            if (this is MonoBehaviour) Messages.Send(this, "Awake");
            if (destroyed) return;
            active = go.activeInHierarchy;
        }
        bool want = active && awoken && EnabledSelf;
        if (want && !live)
        {
            live = true;
            OnEngineEnable();
            if (this is MonoBehaviour) Messages.Send(this, "OnEnable");
        }
        else if (!want && live)
        {
            live = false;
            if (this is MonoBehaviour) Messages.Send(this, "OnDisable");
            OnEngineDisable();
        }
        if (!active && this is MonoBehaviour mb) Coroutines.StopAll(mb, false);
    }

    internal void FinishDestroy()
    {
        if (awoken && this is MonoBehaviour) Messages.Send(this, "OnDestroy");
        if (this is MonoBehaviour mb) Coroutines.StopAll(mb, true);
        EngineHost.behaviours.Remove(this as MonoBehaviour);
        EngineHost.tickers.Remove(this as IEngineTick);
    }

    internal override void DestroyNow()
    {
        if (destroyed) return;
        if (this is Transform)
        {
            Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            return;
        }
        if (go == null)
        {
            destroyed = true;
            return;
        }
        if (live)
        {
            live = false;
            if (this is MonoBehaviour) Messages.Send(this, "OnDisable");
            OnEngineDisable();
        }
        FinishDestroy();
        go.Detach(this);
        destroyed = true;
    }
}

public class Behaviour : Component
{
    private bool enabledField = true;

    public bool enabled
    {
        get { return enabledField; }
        set
        {
            if (enabledField == value) return;
            enabledField = value;
            RefreshState();
        }
    }

    public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;

    internal override bool EnabledSelf => enabledField;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, false);

    public void StopCoroutine(IEnumerator routine) => Coroutines.StopWhere(this, co => co.routine == routine);

    public void StopCoroutine(Coroutine routine)
    {
        if (routine != null && routine.owner == this) Coroutines.Stop(routine);
    }

    public void StopAllCoroutines() => Coroutines.StopAll(this, false);

    public void Invoke(string methodName, float time) => Coroutines.Start(this, InvokeRoutine(methodName, time), true);

    public void CancelInvoke() => Coroutines.StopWhere(this, co => co.isInvoke);

    private IEnumerator InvokeRoutine(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Messages.Call(this, methodName, null);
    }
}

public class YieldInstruction { }

public sealed class WaitForSeconds : YieldInstruction
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public sealed class WaitForEndOfFrame : YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal enum Wait { NextFrame, Seconds, EndOfFrame, Other }

    internal readonly MonoBehaviour owner;
    internal readonly IEnumerator routine;
    internal bool isInvoke;
    internal bool done;
    internal Wait wait;
    internal int readyFrame;
    internal double wakeTime;
    internal Coroutine child;
    internal readonly List<Coroutine> waiters = new List<Coroutine>();

    internal Coroutine(MonoBehaviour owner, IEnumerator routine)
    {
        this.owner = owner;
        this.routine = routine;
    }
}

internal static class Coroutines
{
    internal static readonly List<Coroutine> running = new List<Coroutine>();

    public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, bool isInvoke)
    {
        if (routine == null) throw new NullReferenceException("routine is null");
        if (owner.go == null || owner.destroyed || !owner.go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
            return null;
        }
        Coroutine co = new Coroutine(owner, routine) { isInvoke = isInvoke };
        running.Add(co);
        Step(co);
        return co;
    }

    private static void Step(Coroutine co)
    {
        while (!co.done)
        {
            object current;
            try
            {
                if (!co.routine.MoveNext())
                {
                    Finish(co);
                    return;
                }
                current = co.routine.Current;
            }
            catch (Exception e)
            {
                EngineHost.ReportException(e);
                Finish(co);
                return;
            }
            if (co.done) return;
            co.readyFrame = Time.frameCount + 1;
            switch (current)
            {
                case WaitForSeconds w:
                    co.wait = Coroutine.Wait.Seconds;
                    co.wakeTime = Time.timeD + w.seconds;
                    return;
                case WaitForEndOfFrame _:
                    co.wait = Coroutine.Wait.EndOfFrame;
                    co.readyFrame = EngineHost.InFrame && !EngineHost.InEndOfFrame ? Time.frameCount : Time.frameCount + 1;
                    return;
                case Coroutine other:
                    if (other.done) continue;
                    co.wait = Coroutine.Wait.Other;
                    other.waiters.Add(co);
                    return;
                case IEnumerator nested:
                    Coroutine child = new Coroutine(co.owner, nested);
                    running.Add(child);
                    co.child = child;
                    Step(child);
                    if (child.done)
                    {
                        co.child = null;
                        continue;
                    }
                    co.wait = Coroutine.Wait.Other;
                    child.waiters.Add(co);
                    return;
                default:
                    co.wait = Coroutine.Wait.NextFrame;
                    return;
            }
        }
    }

    private static void Finish(Coroutine co)
    {
        co.done = true;
        running.Remove(co);
        foreach (Coroutine waiter in co.waiters.ToArray())
        {
            if (!waiter.done && Object.IsAlive(waiter.owner))
            {
                waiter.child = null;
                Step(waiter);
            }
        }
        co.waiters.Clear();
    }

    public static void Stop(Coroutine co)
    {
        while (co != null && !co.done)
        {
            co.done = true;
            running.Remove(co);
            co = co.child;
        }
    }

    public static void StopWhere(MonoBehaviour owner, Predicate<Coroutine> match)
    {
        foreach (Coroutine co in running.ToArray())
        {
            if (co.owner == (object)owner && match(co)) Stop(co);
        }
    }

    public static void StopAll(MonoBehaviour owner, bool includeInvokes) => StopWhere(owner, co => includeInvokes || !co.isInvoke);

    public static void RunFrameStep()
    {
        foreach (Coroutine co in running.ToArray())
        {
            if (co.done || co.readyFrame > Time.frameCount || !Object.IsAlive(co.owner)) continue;
            if (co.wait == Coroutine.Wait.NextFrame
                || (co.wait == Coroutine.Wait.Seconds && Time.timeD >= co.wakeTime - 1e-6))
            {
                Step(co);
            }
        }
    }

    public static void RunEndOfFrame()
    {
        foreach (Coroutine co in running.ToArray())
        {
            if (!co.done && co.wait == Coroutine.Wait.EndOfFrame && co.readyFrame <= Time.frameCount && Object.IsAlive(co.owner))
                Step(co);
        }
    }
}
