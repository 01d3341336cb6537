/*
 * Logs a message when the pointer presses down on this UI object and another when it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonListener : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("按下");
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        Debug.Log("弹起");
    }
}
