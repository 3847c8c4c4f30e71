// Stand-in for the Unity engine's UI (UnityEngine.UI): the components as plain state; Button reports clicks to its onClick, a click flips a Toggle.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class InputField : MonoBehaviour
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        /// <summary>
        /// Does nothing here; Unity sizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Slider : MonoBehaviour
    {
        public float minValue;
        public float maxValue = 1;
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        public bool isOn = true;

        /// <summary>
        /// Flips even when inactive and raises no event, whereas Unity's Toggle checks active and
        /// interactable and fires onValueChanged.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }

    public class LayoutElement : MonoBehaviour
    {
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
