// Stand-in for 2D Toolkit: tk2dSprite, and tk2dButton raising its down and up events when the pointer presses and releases it.
using UnityEngine;
using UnityEngine.EventSystems;

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;
    public event ButtonHandlerDelegate ButtonUpEvent;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (ButtonDownEvent != null)
        {
            ButtonDownEvent(this);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (ButtonUpEvent != null)
        {
            ButtonUpEvent(this);
        }
    }
}
