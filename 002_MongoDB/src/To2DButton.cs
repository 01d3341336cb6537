/*
 * Makes a sprite with a 2D collider act as a button by polling the mouse every frame. A press over
 * this object's collider, made while the EventSystem has nothing selected, turns the sprite grey
 * and raises onDown. Any release restores white. onClick is raised only if the press started on
 * this object and the pointer moved less than 5 screen pixels in between.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.EventSystems;
using ET;
public class To2DButton : MonoBehaviour
{
    private Vector2 oldTouchPos = Vector2.zero;

    public UnityEvent onDown;
    public UnityEvent onClick;
    SpriteRenderer render;
    void Awake()
    {
        // Awake replaces any listeners assigned in the Inspector with empty events, so listeners
        // must be added from code after this runs.
        onDown = new UnityEvent();
        onClick = new UnityEvent();
        interactable = true;
    }
    void Start()
    {
        render = GetComponent<SpriteRenderer>();
        isEvent = false;
    }
    bool isEvent = false;
    public bool interactable = true;
    void Update()
    {
        if (!interactable)
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            try
            {
                 oldTouchPos = Input.mousePosition;
                Collider2D col2d = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (col2d != null && col2d.gameObject == gameObject && EventSystem.current.currentSelectedGameObject == null)
                {
                    isEvent = true;
                    if(render != null) render.color = Color.gray;
                    if (onDown != null)
                    {
                        onDown.Invoke();
                    }
                }
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Every release resets the colour, even one whose press began on another object.
            if(render != null) render.color = Color.white;
            // Screen-space distance under 5 pixels; a longer drag counts as no click.
            if (isEvent && Vector2.Distance(Input.mousePosition, oldTouchPos) < 5)
            {
                if (onClick != null)
                {
                    onClick.Invoke();
                }
            }
            isEvent = false;
        }
    }
}
