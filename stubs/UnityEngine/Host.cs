// Stand-in for the Unity engine: the player loop that the host drives (EngineHost), Time, and message dispatch.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine;

/// <summary>
/// The host's handle on the engine stand-in (Unity itself has no such class). Single-threaded, no real
/// clock: time advances only by the steps given to RunFrame, so runs are repeatable.
///
/// One frame (RunFrame) does, in order:
///   1. Time advances (frameCount, deltaTime = step * timeScale, time, unscaledDeltaTime, realtimeSinceStartup);
///   2. actions queued with Post run;
///   3. Start for components that became enabled and have not started (IEnumerator Start runs as a coroutine);
///   4. FixedUpdate, as many times as fixedDeltaTime fits into the accumulated time (0..n);
///   5. Update;
///   6. coroutines waiting on null or an elapsed WaitForSeconds resume (as in Unity, before LateUpdate);
///   7. Animator, Animation, ParticleSystem and AudioSource advance;
///   8. LateUpdate;
///   9. end of frame: WaitForEndOfFrame continuations, then the Destroy calls of this frame.
/// Awake/OnEnable/OnDisable/OnDestroy are sent at once when their cause happens (AddComponent, SetActive,
/// enabled, Instantiate, destruction), as in Unity. Exceptions thrown by game code in messages and coroutines
/// are logged (Debug.LogException) and collected in Exceptions; set RethrowExceptions to make them propagate.
///
/// Scene set-up tip: to set fields before Awake runs, build objects inactive (SetActive(false)), add the
/// components, set the fields, then SetActive(true) - as a scene file would.
/// Other host settings live where Unity keeps them: Application.persistentDataPath and internetReachability,
/// Screen.width/height (settable), Animator.runtimeAnimatorController (an AnimatorStateMachine),
/// AudioClip.Create, Sprite.Create. Tags need no table: any string is accepted.
/// </summary>
public static class EngineHost
{
    internal static readonly List<Transform> roots = new List<Transform>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<IEngineTick> tickers = new List<IEngineTick>();
    internal static readonly List<ScriptableObject> scriptableObjects = new List<ScriptableObject>();
    private static readonly List<Object> pendingDestroy = new List<Object>();
    private static readonly List<KeyValuePair<Object, double>> timedDestroy = new List<KeyValuePair<Object, double>>();
    private static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
    private static readonly List<Exception> exceptions = new List<Exception>();
    private static readonly string[] defaultLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
    internal static readonly string[] layerNames = new string[32];
    private static double fixedAccumulator;
    private static string resourcesPath;

    internal static bool InFrame { get; private set; }
    internal static bool InEndOfFrame { get; private set; }

    static EngineHost()
    {
        Array.Copy(defaultLayers, layerNames, defaultLayers.Length);
    }

    /// <summary>Where Debug writes (default Console.Out). Set to TextWriter.Null to silence the log.</summary>
    public static TextWriter LogWriter { get; set; } = Console.Out;

    /// <summary>When true, an exception thrown by game code in a message or coroutine propagates out of RunFrame.</summary>
    public static bool RethrowExceptions { get; set; }

    /// <summary>Exceptions caught from game code (messages, coroutines, posted actions) since the last Reset.</summary>
    public static IReadOnlyList<Exception> Exceptions => exceptions;

    /// <summary>The folder Resources.Load reads. Default: "Resources" beside the running assembly.</summary>
    public static string ResourcesPath
    {
        get { return resourcesPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        set
        {
            resourcesPath = value;
            Resources.ClearCache();
        }
    }

    /// <summary>Names a physics layer (0..31) for LayerMask.GetMask / NameToLayer. Unity's built-in names are preset.</summary>
    public static void SetLayerName(int layer, string name) => layerNames[layer] = name;

    /// <summary>Queues an action to run on the main thread at the start of the next frame. Thread-safe.</summary>
    public static void Post(Action action)
    {
        if (action != null) posted.Enqueue(action);
    }

    /// <summary>The scene's root objects, in hierarchy order.</summary>
    public static GameObject[] GetRootGameObjects() => roots.ConvertAll(t => t.go).ToArray();

    /// <summary>
    /// Forgets every object (marked destroyed, no messages sent), coroutine, queued action and caught exception;
    /// turns RethrowExceptions off; resets Time, Random (seed 0), PlayerPrefs (emptied, as on a fresh install), the Resources cache,
    /// layer names, Screen size and internetReachability. Paths set by the host are kept.
    /// </summary>
    public static void Reset()
    {
        foreach (Transform root in roots.ToArray()) root.go.Forget();
        foreach (ScriptableObject so in scriptableObjects) so.destroyed = true;
        roots.Clear();
        behaviours.Clear();
        tickers.Clear();
        scriptableObjects.Clear();
        pendingDestroy.Clear();
        timedDestroy.Clear();
        Coroutines.running.Clear();
        while (posted.TryDequeue(out _)) { }
        exceptions.Clear();
        RethrowExceptions = false;
        Time.ResetClock();
        fixedAccumulator = 0;
        Random.InitState(0);
        PlayerPrefs.DeleteAll();
        Resources.ClearCache();
        Array.Clear(layerNames, 0, layerNames.Length);
        Array.Copy(defaultLayers, layerNames, defaultLayers.Length);
        Screen.width = 1080;
        Screen.height = 1920;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        EventSystems.EventSystem.current = null;
    }

    /// <summary>Runs one frame of the given length in seconds (see the class comment for its steps).</summary>
    public static void RunFrame(float deltaTime = 1f / 30f)
    {
        if (InFrame) throw new InvalidOperationException("RunFrame cannot be called from inside a frame.");
        InFrame = true;
        try
        {
            Time.Advance(deltaTime);
            while (posted.TryDequeue(out Action action))
            {
                try { action(); }
                catch (Exception e) { ReportException(e); }
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Messages.Call(b, "Start", null) is System.Collections.IEnumerator routine)
                        Coroutines.Start(b, routine, false);
                }
            }
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedAccumulator >= Time.fixedDeltaTime - 1e-6)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    SendToStarted("FixedUpdate");
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            SendToStarted("Update");
            Coroutines.RunFrameStep();
            foreach (IEngineTick tick in tickers.ToArray())
            {
                if (!((Object)tick).destroyed) tick.Tick(Time.deltaTime);
            }
            SendToStarted("LateUpdate");
            InEndOfFrame = true;
            Coroutines.RunEndOfFrame();
            ProcessDestroys();
        }
        finally
        {
            InFrame = false;
            InEndOfFrame = false;
        }
    }

    /// <summary>Runs frames of the given step until the given number of seconds has passed.</summary>
    public static void RunFor(float seconds, float step = 1f / 30f)
    {
        int frames = (int)Math.Ceiling(seconds / step - 1e-4);
        for (int i = 0; i < frames; i++) RunFrame(step);
    }

    /// <summary>Runs frames until the condition holds (checked before each frame and at the end); false on timeout.</summary>
    public static bool RunUntil(Func<bool> condition, float maxSeconds, float step = 1f / 30f)
    {
        double elapsed = 0;
        while (!condition())
        {
            if (elapsed >= maxSeconds - 1e-6) return false;
            RunFrame(step);
            elapsed += step;
        }
        return true;
    }

    private static void SendToStarted(string message)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
        {
            if (b.live && b.started && !b.destroyed) Messages.Send(b, message);
        }
    }

    internal static void ScheduleDestroy(Object obj, float delay)
    {
        if (delay > 0f) timedDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
        else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
    }

    private static void ProcessDestroys()
    {
        for (int i = timedDestroy.Count - 1; i >= 0; i--)
        {
            if (timedDestroy[i].Value <= Time.timeD + 1e-6)
            {
                pendingDestroy.Add(timedDestroy[i].Key);
                timedDestroy.RemoveAt(i);
            }
        }
        while (pendingDestroy.Count > 0)
        {
            Object[] batch = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (Object o in batch) Object.DestroyImmediate(o);
        }
    }

    internal static void ReportException(Exception e)
    {
        if (e is TargetInvocationException tie && tie.InnerException != null) e = tie.InnerException;
        exceptions.Add(e);
        Debug.LogException(e);
        if (RethrowExceptions) ExceptionDispatchInfo.Capture(e).Throw();
    }

    /// <summary>Every GameObject in hierarchy order (depth first), optionally only the active ones.</summary>
    internal static IEnumerable<GameObject> AllGameObjects(bool includeInactive)
    {
        Stack<Transform> stack = new Stack<Transform>();
        for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            if (t.go.destroyed || (!includeInactive && !t.go.activeInHierarchy)) continue;
            yield return t.go;
            for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
        }
    }

    /// <summary>Live objects of a type, for FindObjectOfType: GameObjects, components, ScriptableObjects.</summary>
    internal static IEnumerable<Object> LiveObjects(Type type, bool includeInactive)
    {
        foreach (GameObject go in AllGameObjects(includeInactive))
        {
            if (type.IsInstanceOfType(go)) yield return go;
            foreach (Component c in go.components.ToArray())
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }
        foreach (ScriptableObject so in scriptableObjects.ToArray())
        {
            if (type.IsInstanceOfType(so)) yield return so;
        }
    }
}

/// <summary>Game time. It follows the steps the host gives EngineHost.RunFrame; there is no real clock.</summary>
public class Time
{
    internal static double timeD;
    internal static double realtimeD;
    internal static bool inFixedStep;
    private static float frameDelta;

    /// <summary>The frame's step times timeScale (fixedDeltaTime inside FixedUpdate).</summary>
    public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;

    public static float unscaledDeltaTime { get; private set; }

    public static float time => (float)timeD;

    /// <summary>Sum of the unscaled steps (not a real clock).</summary>
    public static float realtimeSinceStartup => (float)realtimeD;

    public static int frameCount { get; private set; }

    public static float timeScale { get; set; } = 1f;

    public static float fixedDeltaTime { get; set; } = 0.02f;

    internal static void Advance(float step)
    {
        frameCount++;
        unscaledDeltaTime = step;
        frameDelta = step * timeScale;
        timeD += frameDelta;
        realtimeD += step;
    }

    internal static void ResetClock()
    {
        timeD = realtimeD = 0;
        frameDelta = 0f;
        unscaledDeltaTime = 0f;
        frameCount = 0;
        timeScale = 1f;
        fixedDeltaTime = 0.02f;
        inFixedStep = false;
    }
}

/// <summary>
/// Unity's messages: a method found by name whatever its access, on the object's type or a base type.
/// The most-derived declaration wins (a method hidden with `new` in a derived class hides the base one).
/// </summary>
internal static class Messages
{
    private static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

    private static MethodInfo Find(Type type, string name, int paramCount)
    {
        lock (cache)
        {
            if (cache.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
            }
            cache[(type, name, paramCount)] = found;
            return found;
        }
    }

    /// <summary>Sends a parameterless message. Returns whether the object has such a method.</summary>
    public static bool Send(object target, string name) => Invoke(target, Find(target.GetType(), name, 0), null, out _);

    /// <summary>SendMessage: a one-parameter method taking the value, else a parameterless one.</summary>
    public static bool Send(object target, string name, object value, bool allowNoParameter)
    {
        MethodInfo one = Find(target.GetType(), name, 1);
        if (one != null && Accepts(one, value)) return Invoke(target, one, new[] { value }, out _);
        MethodInfo none = allowNoParameter ? Find(target.GetType(), name, 0) : null;
        return Invoke(target, none, null, out _);
    }

    /// <summary>Calls a method by name (with the value if it takes one) and returns its result.</summary>
    public static object Call(object target, string name, object value)
    {
        MethodInfo one = value != null ? Find(target.GetType(), name, 1) : null;
        if (one != null && Accepts(one, value))
        {
            Invoke(target, one, new[] { value }, out object r1);
            return r1;
        }
        Invoke(target, Find(target.GetType(), name, 0), null, out object r0);
        return r0;
    }

    private static bool Accepts(MethodInfo m, object value)
    {
        Type p = m.GetParameters()[0].ParameterType;
        return value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value);
    }

    private static bool Invoke(object target, MethodInfo m, object[] args, out object result)
    {
        result = null;
        if (m == null) return false;
        try
        {
            result = m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            EngineHost.ReportException(e.InnerException ?? e);
        }
        return true;
    }
}
