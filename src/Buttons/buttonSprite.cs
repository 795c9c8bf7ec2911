/*
 * Shows the glow object while a pointer is held down on this element and hides it on release;
 * OnUpdateSelected does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class buttonSprite : MonoBehaviour,IUpdateSelectedHandler,IPointerDownHandler,IPointerUpHandler
{
    public GameObject glow;

    public void OnUpdateSelected(BaseEventData data)
    {

    }

    public void OnPointerDown(PointerEventData data)
    {
        glow.SetActive(true);

    }
    public void OnPointerUp(PointerEventData data)
    {
        glow.SetActive(false);

    }
}
