// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent, UnityAction).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events;

public delegate void UnityAction();

public delegate void UnityAction<T0>(T0 arg0);

public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

public abstract class UnityEventBase
{
    internal List<Delegate> listeners = new List<Delegate>();

    public void RemoveAllListeners() => listeners.Clear();

    /// <summary>
    /// Always 0 in this stub, which has no persistent listeners; Unity counts the listeners set up
    /// in the Inspector and serialized with the event.
    /// </summary>
    public int GetPersistentEventCount() => 0;

    internal void Add(Delegate d)
    {
        if (d != null) listeners.Add(d);
    }

    internal void Remove(Delegate d)
    {
        int i = listeners.LastIndexOf(d);
        if (i >= 0) listeners.RemoveAt(i);
    }

    internal UnityEventBase CloneWith(Func<object, object> remap)
    {
        UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType(), true);
        foreach (Delegate d in listeners)
        {
            object target = d.Target;
            object mapped = target != null ? remap(target) : null;
            copy.listeners.Add(mapped != null && !ReferenceEquals(mapped, target) && !d.Method.IsStatic
                ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method)
                : d);
        }
        return copy;
    }
}

public class UnityEvent : UnityEventBase
{
    public void AddListener(UnityAction call) => Add(call);
    public void RemoveListener(UnityAction call) => Remove(call);

    public void Invoke()
    {
        foreach (Delegate d in listeners.ToArray()) ((UnityAction)d)();
    }
}

public class UnityEvent<T0> : UnityEventBase
{
    public void AddListener(UnityAction<T0> call) => Add(call);
    public void RemoveListener(UnityAction<T0> call) => Remove(call);

    public void Invoke(T0 arg0)
    {
        foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0>)d)(arg0);
    }
}

public class UnityEvent<T0, T1> : UnityEventBase
{
    public void AddListener(UnityAction<T0, T1> call) => Add(call);
    public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);

    public void Invoke(T0 arg0, T1 arg1)
    {
        foreach (Delegate d in listeners.ToArray()) ((UnityAction<T0, T1>)d)(arg0, arg1);
    }
}
