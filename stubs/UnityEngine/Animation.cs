// Stand-in for the Unity engine: Animator with a small host-built state machine, and legacy Animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine;

public class RuntimeAnimatorController : Object { }

public sealed class AnimatorStateMachine : RuntimeAnimatorController
{
    public const string LayerName = "Base Layer";

    internal sealed class State
    {
        public string name;
        public float length;
        public string next;
        public int fullPathHash;
        public int shortNameHash;
    }

    internal sealed class Transition
    {
        public string from;
        public string to;
        public int parameter;
        public bool value;
    }

    internal readonly List<State> states = new List<State>();
    internal readonly List<Transition> transitions = new List<Transition>();

    public AnimatorStateMachine() => name = "AnimatorStateMachine";

    public string defaultState { get; set; }

    public AnimatorStateMachine AddState(string stateName, float length = 0f, string next = null)
    {
        states.Add(new State
        {
            name = stateName,
            length = length,
            next = next,
            fullPathHash = Animator.StringToHash(LayerName + "." + stateName),
            shortNameHash = Animator.StringToHash(stateName),
        });
        defaultState = defaultState ?? stateName;
        return this;
    }

    public AnimatorStateMachine AddTransition(string from, string to, string parameter, bool value)
    {
        transitions.Add(new Transition { from = from, to = to, parameter = Animator.StringToHash(parameter), value = value });
        return this;
    }

    internal State Find(string stateName) => states.Find(s => s.name == stateName || LayerName + "." + s.name == stateName);

    internal State Find(int hash) => states.Find(s => s.fullPathHash == hash || s.shortNameHash == hash);
}

public struct AnimatorStateInfo
{
    internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float normalizedTime, float length)
    {
        this.fullPathHash = fullPathHash;
        this.shortNameHash = shortNameHash;
        this.normalizedTime = normalizedTime;
        this.length = length;
    }

    public int fullPathHash { get; }
    public int shortNameHash { get; }
    public float normalizedTime { get; }
    public float length { get; }

    public bool IsName(string name)
    {
        int hash = Animator.StringToHash(name);
        return hash == fullPathHash || hash == shortNameHash;
    }
}

public class Animator : Behaviour, IEngineTick
{
    private static readonly uint[] crcTable = BuildCrcTable();

    private RuntimeAnimatorController controller;
    [NotCopied] private AnimatorStateMachine.State current;
    [NotCopied] private double elapsed;
    [NotCopied] private bool initialized;
    [NotCopied] private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
    [NotCopied] private readonly HashSet<int> triggers = new HashSet<int>();
    [NotCopied] private readonly Dictionary<int, int> ints = new Dictionary<int, int>();

    public RuntimeAnimatorController runtimeAnimatorController
    {
        get { return controller; }
        set
        {
            controller = value;
            initialized = false;
        }
    }

    public float speed { get; set; } = 1f;

    public bool keepAnimatorStateOnDisable { get; set; }

    private AnimatorStateMachine Machine => controller as AnimatorStateMachine;

    public static int StringToHash(string name)
    {
        uint crc = 0xFFFFFFFFu;
        foreach (byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
        return (int)~crc;
    }

    private static uint[] BuildCrcTable()
    {
        uint[] table = new uint[256];
        for (uint i = 0; i < 256; i++)
        {
            uint c = i;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            table[i] = c;
        }
        return table;
    }

    private void EnsureInitialized()
    {
        if (initialized) return;
        initialized = true;
        elapsed = 0;
        AnimatorStateMachine m = Machine;
        current = m != null && m.defaultState != null ? m.Find(m.defaultState) : null;
    }

    /// <summary>
    /// The layer argument is ignored and every state sits on the one base layer, whereas Unity
    /// plays the state on the given layer or, for -1, on the first layer that has it.
    /// </summary>
    public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        EnsureInitialized();
        AnimatorStateMachine m = Machine;
        AnimatorStateMachine.State state = m != null ? m.Find(stateName) : AdHoc(stateName);
        Enter(state, normalizedTime, stateName);
    }

    public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
    {
        EnsureInitialized();
        AnimatorStateMachine m = Machine;
        AnimatorStateMachine.State state = m != null
            ? m.Find(stateNameHash)
            : new AnimatorStateMachine.State { name = stateNameHash.ToString(), fullPathHash = stateNameHash, shortNameHash = stateNameHash };
        Enter(state, normalizedTime, stateNameHash.ToString());
    }

    private static AnimatorStateMachine.State AdHoc(string stateName)
    {
        string shortName = stateName.StartsWith(AnimatorStateMachine.LayerName + ".", StringComparison.Ordinal)
            ? stateName.Substring(AnimatorStateMachine.LayerName.Length + 1)
            : stateName;
        return new AnimatorStateMachine.State
        {
            name = shortName,
            fullPathHash = StringToHash(AnimatorStateMachine.LayerName + "." + shortName),
            shortNameHash = StringToHash(shortName),
        };
    }

    private void Enter(AnimatorStateMachine.State state, float normalizedTime, string requested)
    {
        if (state == null)
        {
            Debug.LogWarning("Animator.GotoState: State could not be found: " + requested + " (" + name + ")");
            return;
        }
        bool same = current != null && current.fullPathHash == state.fullPathHash;
        if (float.IsNegativeInfinity(normalizedTime))
        {
            if (!same) elapsed = 0;
        }
        else elapsed = normalizedTime * state.length;
        current = state;
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
        EnsureInitialized();
        if (current == null) return default(AnimatorStateInfo);
        float normalized = current.length > 0f ? (float)(elapsed / current.length) : 1f;
        return new AnimatorStateInfo(current.fullPathHash, current.shortNameHash, normalized, current.length);
    }

    /// <summary>
    /// Always false here, since the stub switches states instantly; Unity returns true while a
    /// transition with a duration is blending two states.
    /// </summary>
    public bool IsInTransition(int layerIndex) => false;

    public void SetBool(string name, bool value) => bools[StringToHash(name)] = value;
    public void SetBool(int id, bool value) => bools[id] = value;
    public bool GetBool(string name) => GetBool(StringToHash(name));
    public bool GetBool(int id) => bools.TryGetValue(id, out bool v) && v;
    public void SetTrigger(string name) => triggers.Add(StringToHash(name));
    public void SetTrigger(int id) => triggers.Add(id);
    public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));
    public void ResetTrigger(int id) => triggers.Remove(id);
    public void SetInteger(string name, int value) => ints[StringToHash(name)] = value;
    public void SetInteger(int id, int value) => ints[id] = value;
    public int GetInteger(string name) => ints.TryGetValue(StringToHash(name), out int v) ? v : 0;

    public void Rebind()
    {
        initialized = false;
        bools.Clear();
        triggers.Clear();
        ints.Clear();
    }

    internal override void OnEngineDisable()
    {
        if (!keepAnimatorStateOnDisable) Rebind();
    }

    void IEngineTick.Tick(float deltaTime)
    {
        if (isActiveAndEnabled) Update(deltaTime);
    }

    public void Update(float deltaTime)
    {
        EnsureInitialized();
        if (current == null) return;
        elapsed += deltaTime * speed;
        AnimatorStateMachine m = Machine;
        for (int guard = 0; guard < 16 && current != null; guard++)
        {
            // A transition fires as soon as its trigger or bool matches and jumps to the target at
            // elapsed 0 with no blend, while Unity transitions can wait for an exit time and take
            // a duration; integers set by SetInteger are never tested here, unlike Unity
            // conditions.
            AnimatorStateMachine.Transition t = m?.transitions.Find(Fires);
            if (t != null)
            {
                triggers.Remove(t.parameter);
                current = m.Find(t.to);
                elapsed = 0;
                continue;
            }
            if (current.next != null && elapsed >= current.length && !(current.length <= 0f && current.next == current.name))
            {
                elapsed = current.length > 0f ? elapsed - current.length : 0;
                current = m != null ? m.Find(current.next) : AdHoc(current.next);
                continue;
            }
            break;
        }
    }

    private bool Fires(AnimatorStateMachine.Transition t)
    {
        if ((t.from != null && t.from != current.name) || t.to == current.name) return false;
        bool value = triggers.Contains(t.parameter) || (bools.TryGetValue(t.parameter, out bool b) && b);
        return value == t.value;
    }
}

public enum WrapMode
{
    Once = 1,
    Loop = 2,
    PingPong = 4,
    Default = 0,
    ClampForever = 8,
}

public sealed class AnimationClip : Object
{
    public AnimationClip() { }

    /// <summary>
    /// Unity's AnimationClip.length is read-only and comes from the clip's curves; here it is a
    /// settable value starting at 1 second.
    /// </summary>
    public float length { get; set; } = 1f;

    public WrapMode wrapMode { get; set; }
}

public sealed class AnimationState
{
    internal AnimationState(AnimationClip clip, string name)
    {
        this.clip = clip;
        this.name = name;
    }

    public AnimationClip clip { get; }
    public string name { get; set; }
    public bool enabled { get; set; }
    public float weight { get; set; }
    public float speed { get; set; } = 1f;
    public float time { get; set; }
    public WrapMode wrapMode { get; set; }

    public float length => clip != null ? clip.length : 0f;

    public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }

    internal AnimationState Copy() => new AnimationState(clip, name) { speed = speed, time = time, wrapMode = wrapMode, weight = weight };
}

public sealed class Animation : Behaviour, IEngineTick
{
    private AnimationClip defaultClip;
    [NotCopied] private List<AnimationState> states = new List<AnimationState>();

    public AnimationClip clip
    {
        get { return defaultClip; }
        set
        {
            defaultClip = value;
            if (value != null && this[value.name] == null) AddClip(value, value.name);
        }
    }

    public WrapMode wrapMode { get; set; }

    public AnimationState this[string name] => states.Find(s => s.name == name);

    public void AddClip(AnimationClip clip, string newName)
    {
        states.RemoveAll(s => s.name == newName);
        states.Add(new AnimationState(clip, newName) { wrapMode = clip.wrapMode });
    }

    public bool isPlaying => states.Exists(s => s.enabled);

    public bool IsPlaying(string name)
    {
        AnimationState s = this[name];
        return s != null && s.enabled;
    }

    public bool Play() => defaultClip != null && Play(defaultClip.name);

    public bool Play(string animation)
    {
        AnimationState target = this[animation];
        if (target == null)
        {
            Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
            return false;
        }
        foreach (AnimationState s in states) s.enabled = s == target;
        target.weight = 1f;
        return true;
    }

    public void Stop()
    {
        foreach (AnimationState s in states)
        {
            s.enabled = false;
            s.time = 0f;
        }
    }

    public void Stop(string name)
    {
        AnimationState s = this[name];
        if (s != null)
        {
            s.enabled = false;
            s.time = 0f;
        }
    }

    internal override void AfterClone(Component original) => states = ((Animation)original).states.ConvertAll(s => s.Copy());

    void IEngineTick.Tick(float deltaTime)
    {
        if (!isActiveAndEnabled) return;
        foreach (AnimationState s in states)
        {
            if (!s.enabled || s.speed == 0f) continue;
            s.time += deltaTime * s.speed;
            bool ended = s.speed > 0f ? s.time >= s.length : s.time <= 0f;
            if (!ended) continue;
            WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
            // PingPong wraps the same way as Loop here, restarting from 0, while Unity's PingPong
            // plays the clip forward and then backward; no curves are sampled, only time advances.
            if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && s.length > 0f)
                s.time = Mathf.Repeat(s.time, s.length);
            else if (mode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0f, s.length);
            else
            {
                s.enabled = false;
                s.time = 0f;
            }
        }
    }
}
