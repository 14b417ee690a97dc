// Stand-in for the Unity engine: ray casts against box colliders, layers, Rigidbody, Collision. No simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Ray
{
    private Vector3 directionField;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        directionField = direction.normalized;
    }

    public Vector3 origin { get; set; }

    public Vector3 direction { get => directionField; set => directionField = value.normalized; }

    public Vector3 GetPoint(float distance) => origin + directionField * distance;
}

public struct RaycastHit
{
    internal Collider colliderField;

    public Collider collider => colliderField;
    public Vector3 point { get; set; }
    public Vector3 normal { get; set; }
    public float distance { get; set; }
    public Transform transform => colliderField != null ? colliderField.transform : null;
    public Rigidbody rigidbody => colliderField != null ? colliderField.attachedRigidbody : null;
}

public struct LayerMask
{
    private int mask;

    public int value { get => mask; set => mask = value; }

    public static implicit operator int(LayerMask mask) => mask.mask;
    public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };

    public static int NameToLayer(string layerName) => Array.IndexOf(EngineHost.layerNames, layerName);

    public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? EngineHost.layerNames[layer] ?? "" : "";

    public static int GetMask(params string[] layerNames)
    {
        int result = 0;
        foreach (string n in layerNames)
        {
            int layer = NameToLayer(n);
            if (layer >= 0) result |= 1 << layer;
        }
        return result;
    }
}

public class Physics
{
    public const int IgnoreRaycastLayer = 4;
    public const int DefaultRaycastLayers = -5;
    public const int AllLayers = -1;

    public static bool queriesHitTriggers { get; set; } = true;

    public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        => RaycastAll(ray.origin, ray.direction, maxDistance, layerMask);

    public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
    {
        List<RaycastHit> hits = new List<RaycastHit>();
        Vector3 dir = direction.normalized;
        if (dir == Vector3.zero) return hits.ToArray();
        foreach (GameObject go in EngineHost.AllGameObjects(false))
        {
            if ((layerMask & (1 << go.layer)) == 0) continue;
            foreach (Component c in go.components)
            {
                if (c is Collider col && col.enabled && (queriesHitTriggers || !col.isTrigger)
                    && col.Intersect(origin, dir, out float distance, out Vector3 normal) && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { colliderField = col, distance = distance, point = origin + dir * distance, normal = normal });
                }
            }
        }
        // Sorting by distance is extra in this stub; Unity's RaycastAll returns its hits in no
        // guaranteed order.
        hits.Sort((a, b) => a.distance.CompareTo(b.distance));
        return hits.ToArray();
    }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;

    public bool isTrigger { get; set; }

    public Rigidbody attachedRigidbody
    {
        get
        {
            for (Transform t = transform; t != null; t = t.parentField)
            {
                Rigidbody rb = t.go.GetComponent<Rigidbody>();
                if (rb != null) return rb;
            }
            return null;
        }
    }

    /// <summary>
    /// A collider type that does not override this is never hit by ray casts in this stub, whereas
    /// Unity tests every collider shape.
    /// </summary>
    internal virtual bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
    {
        distance = 0f;
        normal = Vector3.zero;
        return false;
    }
}

public class BoxCollider : Collider
{
    public Vector3 center { get; set; }

    public Vector3 size { get; set; } = Vector3.one;

    /// <summary>
    /// The box is tested as axis-aligned in world space, using position and lossyScale but ignoring
    /// the transform's rotation. Unity's box collider turns with its transform.
    /// </summary>
    internal override bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
    {
        Vector3 scale = transform.lossyScale;
        Vector3 c = transform.position + Vector3.Scale(center, scale);
        Vector3 half = Vector3.Scale(size, scale) * 0.5f;
        float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
        float[] d = { dir.x, dir.y, dir.z };
        float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
        float tMin = float.NegativeInfinity;
        float tMax = float.PositiveInfinity;
        int axis = -1;
        distance = 0f;
        normal = Vector3.zero;
        for (int i = 0; i < 3; i++)
        {
            if (Math.Abs(d[i]) < 1e-9f)
            {
                if (o[i] < -h[i] || o[i] > h[i]) return false;
                continue;
            }
            float t1 = (-h[i] - o[i]) / d[i];
            float t2 = (h[i] - o[i]) / d[i];
            if (t1 > t2) (t1, t2) = (t2, t1);
            if (t1 > tMin)
            {
                tMin = t1;
                axis = i;
            }
            tMax = Math.Min(tMax, t2);
            if (tMin > tMax) return false;
        }
        if (tMin < 0f || axis < 0) return false;
        distance = tMin;
        float sign = d[axis] > 0f ? -1f : 1f;
        normal = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
        return true;
    }
}

public class Rigidbody : Component
{
    public bool isKinematic { get; set; }
    public bool useGravity { get; set; } = true;
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }

    public bool IsSleeping() => isKinematic || (velocity == Vector3.zero && angularVelocity == Vector3.zero);

    public void Sleep()
    {
        velocity = Vector3.zero;
        angularVelocity = Vector3.zero;
    }

    /// <summary>
    /// This does nothing in this stub, because there is no simulation to wake; in Unity it wakes a
    /// sleeping body.
    /// </summary>
    public void WakeUp() { }
}

public class Collision
{
    public Collision(Collider collider, Vector3 relativeVelocity)
    {
        this.collider = collider;
        this.relativeVelocity = relativeVelocity;
    }

    public Collider collider { get; }
    public Vector3 relativeVelocity { get; }
    public GameObject gameObject => collider != null ? collider.gameObject : null;
    public Transform transform => collider != null ? collider.transform : null;
    public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
}
