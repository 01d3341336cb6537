using UnityEngine.UI;

public class ToToggle : Toggle
{
    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }

        // While pressed the Image stops receiving raycasts; letting go turns them on again.
        transform.GetComponent<Image>().raycastTarget = false;
        base.OnPointerDown(eventData);
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        transform.GetComponent<Image>().raycastTarget = true;
        base.OnPointerUp(eventData);
    }
}
