/*
 * Records IsScrolling from each scroll event in a read-only Scrolling flag and logs it as an
 * error.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToScrollRect : ScrollRect
{
    private bool _Scrolling = false;
    public bool Scrolling
    {
        get
        {
            return _Scrolling;
        }
    }
    public override void OnScroll(PointerEventData data)
    {
        _Scrolling = data.IsScrolling();
        Debug.LogError(_Scrolling);
    }

}
