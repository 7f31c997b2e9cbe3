// Stand-in for Unity's UI (Text, Slider, Image, Toggle) and its EventSystem: the values the scripts
// read and write; drawing is not rebuilt.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Toggle : MonoBehaviour
    {
        public bool interactable = true, isOn;
    }

    /// <summary>The value is kept within minValue and maxValue, as in Unity.</summary>
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue = 0, maxValue = 1;
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
    }
}
