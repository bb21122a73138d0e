// Stand-in for UnityEngine.EventSystems: the pointer event data and handler interfaces that the
// engine host's pointer calls.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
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

    public class BaseEventData
    {
        /// <summary>
        /// The eventSystem argument is dropped in this stub, while Unity's BaseEventData keeps it
        /// for its module and selection properties.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public InputButton button;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public bool dragging;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;

        void OnEnable()
        {
            // Nothing resets current when this system is disabled, unlike Unity.
            current = this;
        }
    }
}
