// Stand-in for Unity's UI and event system (not Unity's code): graphics keep their text, sprite and colour,
// selectables take clicks from the host's input, and the pointer handler interfaces carry the host's drags.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public List<GameObject> hovered = new List<GameObject>();
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        bool interactableState = true;
        public bool interactable { get => interactableState; set => interactableState = value; }

        // Like Unity, a canvas group above that isn't interactable blocks the control.
        public bool IsInteractable()
        {
            if (!interactableState) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup g = t.GetComponent<CanvasGroup>();
                if (g != null && !g.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on = true;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        ToggleGroup toggleGroup;
        public ToggleGroup group { get => toggleGroup; set { toggleGroup?.toggles.Remove(this); toggleGroup = value; value?.toggles.Add(this); } }
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                // A toggle that turns on turns the others of its group off.
                if (value && group != null) foreach (Toggle other in group.toggles.ToArray()) if (other != this) other.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
        // In a group, as with Unity's allowSwitchOff off, the toggle that is on stays on when clicked.
        public void OnPointerClick(PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable() && !(on && group != null)) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Scrollbar : Selectable
    {
        public float size { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public Vector2 velocity { get; set; }
        /// <summary>
        /// These values are only stored; unlike Unity, the content does not move and the velocity
        /// does not decay.
        /// </summary>
        public float verticalNormalizedPosition { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class GridLayoutGroup : UIBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();
        /// <summary>
        /// This stub only holds the values and places no children; Unity arranges the children in a
        /// grid of these cells.
        /// </summary>
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
