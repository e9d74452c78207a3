// Stands in for the Unity engine: UI widgets, events and pointer handlers, with no rendering.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Toggle : MonoBehaviour
    {
        /// <summary>
        /// A plain field: setting it raises no value-changed event, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>
    /// Has no options, value or events, unlike Unity's Dropdown.
    /// </summary>
    public class Dropdown : MonoBehaviour { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }

    public class UnityEvent<T0, T1> : UnityEventBase
    {
        UnityAction<T0, T1> calls;
        public void AddListener(UnityAction<T0, T1> call) { calls += call; }
        public void Invoke(T0 arg0, T1 arg1) { calls?.Invoke(arg0, arg1); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
