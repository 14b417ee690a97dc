// Stand-in for the Unity engine: UnityEngine.EventSystems (UIBehaviour, pointer event data, handler interfaces).
namespace UnityEngine.EventSystems;

public interface IEventSystemHandler { }

public interface IPointerClickHandler : IEventSystemHandler
{
    void OnPointerClick(PointerEventData eventData);
}

public interface IPointerDownHandler : IEventSystemHandler
{
    void OnPointerDown(PointerEventData eventData);
}

public interface IPointerUpHandler : IEventSystemHandler
{
    void OnPointerUp(PointerEventData eventData);
}

public interface IBeginDragHandler : IEventSystemHandler
{
    void OnBeginDrag(PointerEventData eventData);
}

public interface IDragHandler : IEventSystemHandler
{
    void OnDrag(PointerEventData eventData);
}

public interface IEndDragHandler : IEventSystemHandler
{
    void OnEndDrag(PointerEventData eventData);
}

public abstract class UIBehaviour : MonoBehaviour
{
    protected virtual void Awake() { }

    protected virtual void OnEnable() { }

    protected virtual void Start() { }

    protected virtual void OnDisable() { }

    protected virtual void OnDestroy() { }

    public virtual bool IsActive() => isActiveAndEnabled;

    public bool IsDestroyed() => destroyed;
}

public class EventSystem : UIBehaviour
{
    private GameObject selected;

    public static EventSystem current { get; set; }

    public GameObject currentSelectedGameObject => selected;

    /// <summary>
    /// Only stores the object in this stub; Unity also sends deselect and select events to the old
    /// and new selection.
    /// </summary>
    public void SetSelectedGameObject(GameObject selected) => this.selected = selected;

    /// <summary>
    /// Always false in this stub; Unity raycasts the pointer against the UI and reports whether it
    /// is over an object.
    /// </summary>
    public bool IsPointerOverGameObject() => false;

    protected override void OnEnable()
    {
        if (current == null) current = this;
    }

    protected override void OnDisable()
    {
        if (current == this) current = null;
    }
}

public class BaseEventData
{
    public BaseEventData(EventSystem eventSystem) { }

    public bool used { get; private set; }

    public void Use() => used = true;
}

public class PointerEventData : BaseEventData
{
    public enum InputButton
    {
        Left = 0,
        Right = 1,
        Middle = 2,
    }

    public PointerEventData() : base(EventSystem.current) { }

    public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

    public Vector2 position { get; set; }
    public Vector2 delta { get; set; }
    public Vector2 pressPosition { get; set; }
    public InputButton button { get; set; }
}
