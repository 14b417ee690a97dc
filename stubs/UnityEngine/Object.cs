// Stand-in for the Unity engine: Object (identity, null semantics, Instantiate, Destroy, lookups) and ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.Events;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
internal sealed class NotCopiedAttribute : Attribute { }

public class Object
{
    private static int nextInstanceId;

    [NotCopied] private int instanceId;
    [NotCopied] internal bool destroyed;
    private string objectName = "";

    public Object() => instanceId = Interlocked.Increment(ref nextInstanceId);

    public virtual string name { get => objectName; set => objectName = value; }

    public int GetInstanceID() => instanceId;

    internal static bool IsAlive(Object o) => (object)o != null && !o.destroyed;

    public static implicit operator bool(Object exists) => IsAlive(exists);

    public static bool operator ==(Object x, Object y)
    {
        bool xNull = (object)x == null;
        bool yNull = (object)y == null;
        if (xNull && yNull) return true;
        if (yNull) return x.destroyed;
        if (xNull) return y.destroyed;
        return ReferenceEquals(x, y);
    }

    public static bool operator !=(Object x, Object y) => !(x == y);

    public override bool Equals(object other)
    {
        if (other != null && !(other is Object)) return false;
        return this == (Object)other;
    }

    public override int GetHashCode() => instanceId;

    public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

    // ---- Instantiate ----

    public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, true);

    public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false);

    public static Object Instantiate(Object original) => Cloner.Clone(original, null, true);

    internal Object ShallowCopy()
    {
        Object copy = (Object)MemberwiseClone();
        copy.instanceId = Interlocked.Increment(ref nextInstanceId);
        copy.destroyed = false;
        return copy;
    }

    // ---- Destroy ----

    public static void Destroy(Object obj) => Destroy(obj, 0f);

    public static void Destroy(Object obj, float t)
    {
        if (IsAlive(obj)) EngineHost.ScheduleDestroy(obj, t);
    }

    public static void DestroyImmediate(Object obj)
    {
        if (IsAlive(obj)) obj.DestroyNow();
    }

    internal virtual void DestroyNow() => destroyed = true;

    // ---- Finding ----

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T), false);

    public static Object FindObjectOfType(Type type) => FindObjectOfType(type, false);

    public static Object FindObjectOfType(Type type, bool includeInactive)
    {
        foreach (Object o in EngineHost.LiveObjects(type, includeInactive)) return o;
        return null;
    }
}

public class ScriptableObject : Object
{
    public static ScriptableObject CreateInstance(Type type)
    {
        if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
        {
            Debug.LogError("Instance of " + type + " couldn't be created.");
            return null;
        }
        ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
        so.Register();
        return so;
    }

    public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

    internal void Register()
    {
        EngineHost.scriptableObjects.Add(this);
        Messages.Send(this, "Awake");
        if (!destroyed) Messages.Send(this, "OnEnable");
    }

    internal override void DestroyNow()
    {
        if (destroyed) return;
        Messages.Send(this, "OnDisable");
        Messages.Send(this, "OnDestroy");
        destroyed = true;
        EngineHost.scriptableObjects.Remove(this);
    }
}

internal static class Cloner
{
    public static Object Clone(Object original, Transform parent, bool worldSpace)
    {
        if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = original as GameObject ?? (original as Component)?.gameObject;
        if (source == null) return CloneAsset(original);
        Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        List<GameObject> created = new List<GameObject>();
        GameObject copy = CopyTree(source, null, map, created);
        foreach (KeyValuePair<Object, Object> pair in map)
        {
            if (pair.Key is Component src)
            {
                CopyFields(src, pair.Value, map);
                ((Component)pair.Value).AfterClone((Component)src);
            }
        }
        copy.name = source.name + "(Clone)";
        Transform t = copy.transform;
        t.AttachTo(Object.IsAlive(parent) ? parent : null, -1);
        if (parent == null || worldSpace)
        {
            t.position = source.transform.position;
            t.rotation = source.transform.rotation;
        }
        foreach (GameObject go in created) go.building = false;
        GameObject.RefreshTree(copy);
        return map.TryGetValue(original, out Object result) ? result : null;
    }

    private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> created)
    {
        GameObject dst = new GameObject(src.name, src.transform is RectTransform, parent);
        created.Add(dst);
        dst.SetActiveSilently(src.activeSelf);
        dst.tag = src.tag;
        dst.layer = src.layer;
        map[src] = dst;
        map[src.transform] = dst.transform;
        foreach (Component c in src.components)
        {
            if (c is Transform) continue;
            Component nc;
            try
            {
                nc = (Component)Activator.CreateInstance(c.GetType(), true);
            }
            catch (Exception e)
            {
                Debug.LogError("Instantiate: cannot create " + c.GetType() + ": " + e.Message);
                continue;
            }
            dst.Attach(nc);
            map[c] = nc;
        }
        foreach (Transform child in src.transform.children) CopyTree(child.gameObject, dst.transform, map, created);
        return dst;
    }

    private static Object CloneAsset(Object original)
    {
        if (original is ScriptableObject)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, so, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            so.name = original.name + "(Clone)";
            so.Register();
            return so;
        }
        // Any asset that is not a ScriptableObject is only member-wise copied here, so
        // reference-type fields stay shared between the original and the clone. Unity makes an
        // independent engine-side copy of such assets.
        Object copy = original.ShallowCopy();
        copy.name = original.name + "(Clone)";
        return copy;
    }

    internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
    {
        for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
        {
            // This copies every instance field, private and non-serialized ones included, and
            // rebuilds List, Dictionary and HashSet contents. Unity's Instantiate copies only
            // serialized fields. On a Unity clone, private non-serialized fields start at their
            // initial values and dictionaries are not carried over.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsDefined(typeof(NotCopiedAttribute), false)) continue;
                f.SetValue(dst, CloneValue(f.GetValue(src), map));
            }
        }
    }

    private static object CloneValue(object value, Dictionary<Object, Object> map)
    {
        switch (value)
        {
            case null:
                return null;
            case Object o:
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            case UnityEventBase e:
                return e.CloneWith(target => target is Object to && map.TryGetValue(to, out Object m) ? m : target);
            case Array a when a.Rank == 1:
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
                return copy;
            }
        }
        Type type = value.GetType();
        if (type.IsGenericType)
        {
            Type def = type.GetGenericTypeDefinition();
            if (def == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) list.Add(CloneValue(item, map));
                return list;
            }
            if (def == typeof(Dictionary<,>) || def == typeof(HashSet<>))
            {
                Type[] args = type.GetGenericArguments();
                Type source = def == typeof(HashSet<>)
                    ? typeof(IEnumerable<>).MakeGenericType(args)
                    : typeof(IDictionary<,>).MakeGenericType(args);
                Type comparer = typeof(IEqualityComparer<>).MakeGenericType(args[0]);
                ConstructorInfo ctor = type.GetConstructor(new[] { source, comparer });
                return ctor.Invoke(new[] { value, type.GetProperty("Comparer").GetValue(value) });
            }
        }
        return value;
    }
}
