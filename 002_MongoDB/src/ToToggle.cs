using UnityEngine.UI;

public class ToToggle : Toggle
{
    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }

        // After the first press the Image stops receiving raycasts, so later presses on this Image
        // do not reach the toggle.
        transform.GetComponent<Image>().raycastTarget = false;
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        base.OnPointerUp(eventData);
    }
}
