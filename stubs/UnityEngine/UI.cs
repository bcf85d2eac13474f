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
        float Value;

        // Kept within 0 and 1, as Unity's is.
        public float value
        {
            get { return Value; }
            set { Value = System.Math.Clamp(value, 0f, 1f); }
        }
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
