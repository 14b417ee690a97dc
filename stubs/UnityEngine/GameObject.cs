// Stand-in for the Unity engine: GameObject (components, activation, tags, lookups, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine;

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal Transform transformField;
    private bool activeSelfField = true;
    private bool dying;
    internal bool building;
    private string tagField = "Untagged";

    public GameObject() : this("New Game Object") { }

    public GameObject(string name) : this(name, Type.EmptyTypes) { }

    public GameObject(string name, params Type[] components)
    {
        base.name = name;
        bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
        SetTransform(rect ? new RectTransform() : new Transform());
        EngineHost.roots.Add(transformField);
        if (components != null)
        {
            foreach (Type t in components) AddComponent(t);
        }
    }

    internal GameObject(string name, bool rect, Transform parent)
    {
        base.name = name;
        building = true;
        SetTransform(rect ? new RectTransform() : new Transform());
        if (parent != null)
        {
            transformField.parentField = parent;
            parent.children.Add(transformField);
        }
    }

    private void SetTransform(Transform t)
    {
        t.go = this;
        transformField = t;
        components.Insert(0, t);
    }

    public Transform transform => transformField;

    public GameObject gameObject => this;

    /// <summary>
    /// Any string is accepted here, and null or empty becomes "Untagged"; Unity logs an error for a
    /// tag not defined in the Tag Manager.
    /// </summary>
    public string tag { get => tagField; set => tagField = string.IsNullOrEmpty(value) ? "Untagged" : value; }

    /// <summary>
    /// Takes any int in this stub; Unity accepts only layers 0 to 31 and logs an error otherwise.
    /// </summary>
    public int layer { get; set; }

    /// <summary>
    /// A plain string comparison in this stub; Unity also logs an error when the tag is not
    /// defined.
    /// </summary>
    public bool CompareTag(string tag) => tagField == tag;

    // ---- Activation ----

    public bool activeSelf => activeSelfField;

    public bool activeInHierarchy
    {
        get
        {
            if (!activeSelfField || dying || building || destroyed) return false;
            Transform p = transformField.parentField;
            return p == null || p.go.activeInHierarchy;
        }
    }

    public void SetActive(bool value)
    {
        if (activeSelfField == value) return;
        activeSelfField = value;
        RefreshTree(this);
    }

    internal void SetActiveSilently(bool value) => activeSelfField = value;

    internal static void RefreshTree(GameObject go)
    {
        if (go.destroyed) return;
        foreach (Component c in go.components.ToArray())
        {
            if (c.go == go && !c.destroyed) c.RefreshState();
        }
        foreach (Transform child in go.transformField.children.ToArray())
        {
            if (child.parentField == go.transformField) RefreshTree(child.go);
        }
    }

    // ---- Components ----

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
        {
            Debug.LogError("AddComponent: " + componentType + " is not a component type that can be added.");
            return null;
        }
        if (typeof(Transform).IsAssignableFrom(componentType))
        {
            if (componentType == typeof(RectTransform) && !(transformField is RectTransform))
                ReplaceTransform(new RectTransform());
            return transformField;
        }
        foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
        {
            foreach (Type required in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
            {
                if (required != null && GetComponent(required) == null) AddComponent(required);
            }
        }
        Component c = (Component)Activator.CreateInstance(componentType, true);
        Attach(c);
        c.RefreshState();
        return c;
    }

    internal void Attach(Component c)
    {
        c.go = this;
        components.Add(c);
        if (c is MonoBehaviour mb) EngineHost.behaviours.Add(mb);
        if (c is IEngineTick tick) EngineHost.tickers.Add(tick);
    }

    internal void Detach(Component c)
    {
        components.Remove(c);
        if (c is MonoBehaviour mb) EngineHost.behaviours.Remove(mb);
        if (c is IEngineTick tick) EngineHost.tickers.Remove(tick);
    }

    private void ReplaceTransform(Transform nt)
    {
        Transform old = transformField;
        nt.go = this;
        nt.localRotationField = old.localRotationField;
        nt.localScaleField = old.localScaleField;
        nt.parentField = old.parentField;
        List<Transform> siblings = old.Siblings;
        siblings[siblings.IndexOf(old)] = nt;
        nt.children.AddRange(old.children);
        foreach (Transform child in nt.children) child.parentField = nt;
        nt.localPosition = old.localPositionField;
        components[components.IndexOf(old)] = nt;
        transformField = nt;
        old.children.Clear();
        old.parentField = null;
        old.destroyed = true;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
        {
            if (c is T t) return t;
        }
        return default(T);
    }

    public Component GetComponent(Type type)
    {
        foreach (Component c in components)
        {
            if (type.IsInstanceOfType(c)) return c;
        }
        return null;
    }

    public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

    public T GetComponentInChildren<T>(bool includeInactive)
    {
        T[] all = GetComponentsInChildren<T>(includeInactive);
        return all.Length > 0 ? all[0] : default(T);
    }

    public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        List<Component> found = new List<Component>();
        Collect(this, includeInactive, c => c is T, found);
        return found.ConvertAll(c => (T)(object)c).ToArray();
    }

    private static void Collect(GameObject go, bool includeInactive, Predicate<Component> match, List<Component> result)
    {
        if (!includeInactive && !go.activeInHierarchy) return;
        foreach (Component c in go.components)
        {
            if (match(c)) result.Add(c);
        }
        foreach (Transform child in go.transformField.children) Collect(child.go, includeInactive, match, result);
    }

    // ---- Messages ----

    public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool received = activeInHierarchy && SendTo(this, methodName, value);
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }

    public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

    public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        bool received = false;
        List<Component> all = new List<Component>();
        Collect(this, false, c => c is MonoBehaviour, all);
        foreach (Component c in all)
        {
            if (!c.destroyed && Messages.Send(c, methodName, parameter, true)) received = true;
        }
        if (!received && options == SendMessageOptions.RequireReceiver)
            Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
    }

    private static bool SendTo(GameObject go, string methodName, object value)
    {
        bool received = false;
        foreach (Component c in go.components.ToArray())
        {
            if (c is MonoBehaviour && !c.destroyed && Messages.Send(c, methodName, value, true)) received = true;
        }
        return received;
    }

    // ---- Finding ----

    public static GameObject Find(string name)
    {
        if (name.Contains("/"))
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (Transform root in EngineHost.roots)
            {
                if (root.go.name == parts[0])
                {
                    Transform t = parts.Length > 1 ? root.Find(parts[1]) : root;
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
            }
            return null;
        }
        foreach (GameObject go in EngineHost.AllGameObjects(false))
        {
            if (go.name == name) return go;
        }
        return null;
    }

    /// <summary>
    /// Gives null here for any tag that no active object carries; Unity throws a UnityException
    /// when the tag is not defined.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag)
    {
        foreach (GameObject go in EngineHost.AllGameObjects(false))
        {
            if (go.tagField == tag) return go;
        }
        return null;
    }

    // ---- Destroy ----

    internal override void DestroyNow()
    {
        if (destroyed) return;
        dying = true;
        RefreshTree(this);
        List<GameObject> subtree = new List<GameObject>();
        CollectTree(this, subtree);
        foreach (GameObject go in subtree)
        {
            go.dying = true;
            foreach (Component c in go.components.ToArray()) c.FinishDestroy();
        }
        transformField.DetachFromParent();
        foreach (GameObject go in subtree)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }
    }

    private static void CollectTree(GameObject go, List<GameObject> result)
    {
        result.Add(go);
        foreach (Transform child in go.transformField.children.ToArray()) CollectTree(child.go, result);
    }

    internal void Forget()
    {
        destroyed = true;
        foreach (Component c in components) c.destroyed = true;
        foreach (Transform child in transformField.children) child.go.Forget();
    }
}
