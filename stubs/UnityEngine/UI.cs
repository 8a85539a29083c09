// Plain stand-in for the Unity engine's UI, event system and events: only the members called here.
using UnityEngine.EventSystems;

namespace UnityEngine.Events {

    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { if (calls != null) calls(); }
    }

    public class UnityEvent<T0> {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { if (calls != null) calls(arg0); }
    }
}

namespace UnityEngine.EventSystems {

    public class EventSystem : MonoBehaviour {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI {

    public class Image : Behaviour {
        public Color color = Color.white;
        public Sprite sprite;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Selectable : Behaviour {
        public bool interactable = true;

        /// <summary>
        /// Unity's Select returns without selecting when EventSystem.current is null, but this stub
        /// calls through with no check.
        /// </summary>
        public void Select() { EventSystem.current.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : Selectable {
        public Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        bool value;

        public bool isOn {
            get { return value; }
            set {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
