using UnityEngine;
using UnityEngine.Events;

// Requires a MeshRenderer component.
[RequireComponent(typeof(MeshRenderer))]

/**
 * This class sets the sorting order of a mesh.
 */
public class MeshSortingOrder : MonoBehaviour
{
    public int SortingOrder = 0;

    void Start()
    {
        // Applied only here, so later changes to SortingOrder have no effect.
        this.Refresh();
    }

    private void Refresh()
    {
        var meshRenderer = GetComponent<MeshRenderer>();

        if (null != meshRenderer)
        {
            // Higher values draw on top within the same sorting layer.
            meshRenderer.sortingOrder = this.SortingOrder;
        }
    }
}
