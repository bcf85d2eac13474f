// Stand-in for the Unity engine: the UI types the scripts use.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : EventSystems.UIBehaviour
    {
        public string text = "";
    }

    public class Image : EventSystems.UIBehaviour
    {
        public float alphaHitTestMinimumThreshold;
    }

    public class Slider : EventSystems.UIBehaviour
    {
        public float value;
    }

    public class ScrollRect : EventSystems.UIBehaviour
    {
        public RectTransform viewport;
        public RectTransform content;
        protected virtual void Start()
        {
        }
    }
}
