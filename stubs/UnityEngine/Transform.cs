// Stand-in for the Unity engine: Transform (hierarchy, positions, rotation, scale) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

/// <summary>
/// Imitates Unity's transform hierarchy: each transform stores local position, rotation and scale
/// and derives world values by walking up its parent chain, while the parent's children list, or
/// the host's root list for parentless transforms, keeps sibling order; RectTransform derives its
/// local position from anchors, pivot and the parent's rect.
/// </summary>
public class Transform : Component, IEnumerable
{
    internal Vector3 localPositionField;
    internal Quaternion localRotationField = Quaternion.identity;
    internal Vector3 localScaleField = Vector3.one;
    [NotCopied] internal Transform parentField;
    [NotCopied] internal readonly List<Transform> children = new List<Transform>();

    internal Transform() { }

    internal List<Transform> Siblings => parentField != null ? parentField.children : EngineHost.roots;

    // ---- Placement ----

    public Vector3 localPosition { get => GetLocalPosition(); set => SetLocalPosition(value); }

    internal virtual Vector3 GetLocalPosition() => localPositionField;

    internal virtual void SetLocalPosition(Vector3 value) => localPositionField = value;

    public Quaternion localRotation { get => localRotationField; set => localRotationField = value; }

    public Vector3 localScale { get => localScaleField; set => localScaleField = value; }

    public Vector3 position
    {
        get => parentField == null ? localPosition : parentField.TransformPoint(localPosition);
        set => localPosition = parentField == null ? value : parentField.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parentField == null ? localRotationField : parentField.rotation * localRotationField;
        set => localRotationField = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    /// <summary>
    /// Multiplies scales axis by axis and ignores parent rotation, whereas Unity derives it from
    /// the world matrix, so results differ under rotated, non-uniformly scaled parents.
    /// </summary>
    public Vector3 lossyScale => parentField == null ? localScaleField : Vector3.Scale(parentField.lossyScale, localScaleField);

    public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

    public Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 local = Quaternion.Inverse(rotation) * (point - position);
        Vector3 s = lossyScale;
        return new Vector3(s.x != 0f ? local.x / s.x : 0f, s.y != 0f ? local.y / s.y : 0f, s.z != 0f ? local.z / s.z : 0f);
    }

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => ApplyRotation(Quaternion.Euler(eulers), relativeTo);

    public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
        => ApplyRotation(Quaternion.AngleAxis(angle, axis), relativeTo);

    private void ApplyRotation(Quaternion q, Space relativeTo)
    {
        if (relativeTo == Space.Self) localRotationField = localRotationField * q;
        else rotation = q * rotation;
    }

    // ---- Hierarchy ----

    public Transform parent { get => parentField; set => SetParent(value, true); }

    public Transform root => parentField == null ? this : parentField.root;

    public int childCount => children.Count;

    public void SetParent(Transform parent) => SetParent(parent, true);

    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (parent == (object)parentField) return;
        for (Transform t = parent; t != null; t = t.parentField)
        {
            if (t == (object)this)
            {
                Debug.LogError("SetParent: a transform cannot be parented to itself or its children.");
                return;
            }
        }
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Vector3 worldScale = lossyScale;
        DetachFromParent();
        AttachTo(parent, -1);
        if (worldPositionStays)
        {
            rotation = worldRotation;
            position = worldPosition;
            if (parent != null)
            {
                Vector3 ps = parent.lossyScale;
                localScaleField = new Vector3(ps.x != 0f ? worldScale.x / ps.x : 0f, ps.y != 0f ? worldScale.y / ps.y : 0f, ps.z != 0f ? worldScale.z / ps.z : 0f);
            }
            else localScaleField = worldScale;
        }
        if (go != null) GameObject.RefreshTree(go);
    }

    internal void DetachFromParent()
    {
        Siblings.Remove(this);
        parentField = null;
    }

    internal void AttachTo(Transform parent, int index)
    {
        parentField = parent;
        List<Transform> siblings = Siblings;
        if (index < 0 || index > siblings.Count) siblings.Add(this);
        else siblings.Insert(index, this);
    }

    public Transform GetChild(int index) => children[index];

    public Transform Find(string n)
    {
        Transform current = this;
        foreach (string part in n.Split('/'))
        {
            Transform next = null;
            foreach (Transform child in current.children)
            {
                if (child.name == part)
                {
                    next = child;
                    break;
                }
            }
            if (next == null) return null;
            current = next;
        }
        return current;
    }

    public int GetSiblingIndex() => Siblings.IndexOf(this);

    public void SetSiblingIndex(int index)
    {
        List<Transform> siblings = Siblings;
        siblings.Remove(this);
        siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
    }

    public void SetAsFirstSibling() => SetSiblingIndex(0);

    public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
}

public sealed class RectTransform : Transform
{
    private Vector2 anchorMinField = new Vector2(0.5f, 0.5f);
    private Vector2 anchorMaxField = new Vector2(0.5f, 0.5f);
    private Vector2 pivotField = new Vector2(0.5f, 0.5f);
    private Vector2 anchoredPositionField;
    private Vector2 sizeDeltaField = new Vector2(100f, 100f);

    internal RectTransform() { }

    public Vector2 anchorMin { get => anchorMinField; set => anchorMinField = value; }

    public Vector2 anchorMax { get => anchorMaxField; set => anchorMaxField = value; }

    public Vector2 pivot { get => pivotField; set => pivotField = value; }

    public Vector2 anchoredPosition { get => anchoredPositionField; set => anchoredPositionField = value; }

    public Vector2 sizeDelta { get => sizeDeltaField; set => sizeDeltaField = value; }

    public Vector2 offsetMin
    {
        get { return anchoredPositionField - Vector2.Scale(sizeDeltaField, pivotField); }
        set
        {
            Vector2 offset = value - offsetMin;
            sizeDeltaField -= offset;
            anchoredPositionField += Vector2.Scale(offset, Vector2.one - pivotField);
        }
    }

    public Vector2 offsetMax
    {
        get { return anchoredPositionField + Vector2.Scale(sizeDeltaField, Vector2.one - pivotField); }
        set
        {
            Vector2 offset = value - offsetMax;
            sizeDeltaField += offset;
            anchoredPositionField += Vector2.Scale(offset, pivotField);
        }
    }

    public Rect rect
    {
        get
        {
            Vector2 size;
            // Any parentless transform with a Canvas takes the screen size whatever the render
            // mode, whereas in Unity a world-space canvas keeps its own size.
            if (parentField == null && go != null && go.GetComponent<Canvas>() != null)
                size = new Vector2(Screen.width, Screen.height);
            else size = sizeDeltaField + Vector2.Scale(anchorMaxField - anchorMinField, ParentSize());
            return new Rect(-pivotField.x * size.x, -pivotField.y * size.y, size.x, size.y);
        }
    }

    private Vector2 ParentSize() => parentField is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height);

    private Vector2 AnchorReference()
    {
        if (!(parentField is RectTransform p)) return Vector2.zero;
        Rect r = p.rect;
        Vector2 a = anchorMinField + Vector2.Scale(anchorMaxField - anchorMinField, pivotField);
        return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
    }

    internal override Vector3 GetLocalPosition()
    {
        Vector2 p = AnchorReference() + anchoredPositionField;
        return new Vector3(p.x, p.y, localPositionField.z);
    }

    internal override void SetLocalPosition(Vector3 value)
    {
        anchoredPositionField = new Vector2(value.x, value.y) - AnchorReference();
        localPositionField.z = value.z;
    }
}
