using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands the drag messages of its object to whoever set the actions (the merge board's items).
/// </summary>
public class EventDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action<PointerEventData> BeginDragAction;
    public Action<PointerEventData> DragAction;
    public Action<PointerEventData> EndDragAction;

    public void OnBeginDrag(PointerEventData eventData)
    {
        BeginDragAction?.Invoke(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        DragAction?.Invoke(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EndDragAction?.Invoke(eventData);
    }
}
