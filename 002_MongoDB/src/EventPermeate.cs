/*
 * Passes a click received on this object on to one chosen object beneath it, by raycasting at the
 * pointer position and running the handler only on target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventPermeate : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Set from code; it is hidden in the Inspector but still serialized.
    /// </summary>
    [HideInInspector]
    public GameObject target;

    public void OnPointerClick(PointerEventData eventData)
    {
        //调用自己的OnPointerClick方法后，让gameObject看着下面的链表
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
        //射线检测谁挡在下面接收
        List<RaycastResult> list = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, list);

        // Stops at the first hit that matches target, so the event runs at most once. If target is
        // null or not hit, nothing runs.
        for (int j = 0; j < list.Count; j++)
        {
            if (target == list[j].gameObject)
            {
                ExecuteEvents.Execute(list[j].gameObject, data, function);
                Debug.Log("透传对象的名称:" + list[j].gameObject.name);
                break;
            }
        }
    }

}
