/*
 * Two Button subclasses that add press feedback. When no built-in transition is set, they tween
 * scale with DOTween on unscaled time: ToMaxButton grows to 1.2, ToMinButton shrinks to 0.9, and
 * both return to 1 on release. Each raises onDown after the base press handler; ToMinButton also
 * raises onUp after the base release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
public class ToMaxButton : Button
{
    public UnityEvent onDown;
    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        if(transition == Transition.None)
             transform.DOScale(1.2f, 0.1f).SetUpdate(true);
        base.OnPointerDown(eventData);
        onDown.Invoke();
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        if(transition == Transition.None)
            transform.DOScale(1f, 0.1f).SetUpdate(true);
        base.OnPointerUp(eventData);
    }
}

public class ToMinButton : Button
{
    public UnityEvent onDown;
    public UnityEvent onUp;
    /// <summary>
    /// With a threshold above zero, taps on Image pixels whose alpha is below it miss the button;
    /// Unity needs the sprite texture to be readable for this.
    /// </summary>
    public void SetEventAlphaThreashold(float value) {
        GetComponent<Image>().alphaHitTestMinimumThreshold = value;
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        if(transition == Transition.None)
             transform.DOScale(0.9f, 0.1f).SetUpdate(true);
        base.OnPointerDown(eventData);
        onDown.Invoke();
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }
        if(transition == Transition.None)
            transform.DOScale(1f, 0.1f).SetUpdate(true);
        base.OnPointerUp(eventData);
        onUp.Invoke();
    }
}
