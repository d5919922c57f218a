// Stand-in for Unity's UI, event system and UnityEvent, written from what the game's scripts call.
// Not Unity's code: nothing is drawn, the host clicks objects by name.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => m_Calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction call in m_Calls.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public EventSystem currentInputModule;
        public BaseEventData(EventSystem eventSystem) { currentInputModule = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }
        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable() => current = this;
        public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;

        /// <summary>What a pointer click on the object does: each of its click handlers is called.</summary>
        public static bool Click(GameObject target)
        {
            IPointerClickHandler[] handlers = target.GetComponents<IPointerClickHandler>();
            foreach (IPointerClickHandler h in handlers)
                if (!(h is Behaviour b) || b.isActiveAndEnabled) h.OnPointerClick(new PointerEventData(current));
            return handlers.Length > 0;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Calls onClick on every click it is given, unlike Unity's Button, which acts only on a
        /// left click while it is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) => onClick.Invoke();
        public void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
        /// <summary>
        /// Does nothing here, while Unity's Selectable shows its selected state.
        /// </summary>
        public void OnSelect(BaseEventData eventData) { }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
        public void SetIsOnWithoutNotify(bool value) => isOn = value;
    }
}
