// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the state the
// scripts set and read, with nothing drawn.
namespace UnityEngine.UI
{
    public struct Navigation
    {
        public Selectable selectOnUp;
        public Selectable selectOnDown;
        public Selectable selectOnLeft;
        public Selectable selectOnRight;
    }

    public class Selectable : MonoBehaviour
    {
        public Navigation navigation;

        // Only the highlight would change here, and nothing is drawn.
        public virtual void OnSelect(EventSystems.BaseEventData eventData) { }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        public GameObject currentSelectedGameObject { get; private set; }

        void Awake()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}
