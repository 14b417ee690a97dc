/*
 * Lets the player pull a lever by dragging downward, steering the lever animation by hand instead
 * of letting it play. Drag callbacks record pointer positions and choose among dragging, resetting
 * and completing. Update then eases the clip's normalized time toward the drag fraction, back to
 * 0, or on to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UISlotLever : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public UnityEngine.Animation leverAnim;
    public UIWheelPanel spinAndWinPopup;

    private bool isDragEnabled = true;
    private bool isDragging = false;
    private bool isResetting = false;
    private bool isCompleting = false;
    private Vector2 startDragPos;
    private Vector2 dragPos;
    private float GetDragAmount()
    {
        // Screen height is divided by 960, the drag distance is multiplied by that ratio and then
        // divided by 200, so on a 1920-high screen a 100-pixel downward pull gives 100*2/200 = 1;
        // upward drags clamp to 0.
        float scaleRatio = Screen.height / 960f;
        return Mathf.Clamp01((startDragPos.y - dragPos.y) * scaleRatio / 200f);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!isDragEnabled)
            return;

        isDragging = true;
        isResetting = false;
        isCompleting = false;

        startDragPos = eventData.position;
        dragPos = startDragPos;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isDragEnabled)
            return;

        dragPos = eventData.position;
        leverAnim.Play();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDragEnabled)
            return;

        isDragging = false;

        float dragAmount = GetDragAmount();

        // Releasing past three quarters of the pull finishes the lever; anything less springs it
        // back.
        isResetting = dragAmount < 0.75f;
        isCompleting = !isResetting;
    }

    void Start()
    {
        // Zero speed stops the clip advancing on its own, leaving Update to set normalizedTime
        // directly.
        leverAnim[leverAnim.clip.name].speed = 0f;
    }

    void Update()
    {
        float dest = -1;
        float speed = 0f;

        if (isDragging)
        {
            float dragAmount = GetDragAmount();
            speed = 9f;
            dest = dragAmount;
        }
        else if (isResetting)
        {
            speed = 9f;
            dest = 0f;
        }
        else if (isCompleting)
        {
            speed = 9f;
            dest = 1f;
        }

        if (isDragging || isResetting || isCompleting)
        {
            // Each frame covers deltaTime*9 of the remaining gap, about 15% at 60 fps.
            leverAnim[leverAnim.clip.name].normalizedTime = Mathf.LerpUnclamped(
                leverAnim[leverAnim.clip.name].normalizedTime,
                dest,
                TimeManager.deltaTime * speed
                );

            if (isResetting)
            {
                // The easing never lands exactly, so the time is snapped to the end once within
                // 0.01 of it.
                if (leverAnim[leverAnim.clip.name].normalizedTime < 0.01f)
                {
                    isResetting = false;
                    leverAnim[leverAnim.clip.name].normalizedTime = 0;
                }
            }
            else if (isCompleting)
            {
                if (leverAnim[leverAnim.clip.name].normalizedTime > 0.99f)
                {
                    isCompleting = false;
                    leverAnim[leverAnim.clip.name].normalizedTime = 1f;
                }
            }
        }
    }
}
