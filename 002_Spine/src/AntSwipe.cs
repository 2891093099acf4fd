/*
 * Turns a horizontal drag into left or right callbacks. A drag start stores the pointer's x as a
 * fraction of screen width. While dragging, every frame and once more on drag end, the current
 * fraction is compared with that start. A swipe fires as soon as the gap passes the threshold,
 * which ends the drag.
 */
using UnityEngine;
using System;

public class AntSwipe : MonoBehaviour
{
    public bool   isDrag { get; private set; }
    float startPoint;
    float endPoint;

    /// <summary>
    /// Both actions start as empty delegates, so they can be invoked and added to without a null
    /// check.
    /// </summary>
    public System.Action onLeft  = delegate () {};
    public System.Action onRight = delegate () {};

    public void BtnLeft() { isDrag = false; onRight.Invoke(); }
    public void BtnRight() { isDrag = false; onLeft.Invoke(); }

    public void BtnDragStart() { DragStart(); }
    public void BtnDragOut()   { DragEnd  (); }
    public void BtnDragEnd()   { DragEnd  (); }

    void Update()
    {
        Draging   ();
    }

    private void DragStart()
    {
        if(isDrag == false)
        {
            isDrag = true;
            startPoint = Input.mousePosition.x / Screen.width;
        }
    }

    private void Draging()
    {
        if(isDrag == true)
        {
            endPoint = Input.mousePosition.x / Screen.width;
            if(ProcessSwipe() == true)
            {
                isDrag = false;
            }
        }
    }

    private void DragEnd()
    {
        if(isDrag == true)
        {
            isDrag = false;
            endPoint = Input.mousePosition.x / Screen.width;
            if(ProcessSwipe() == true)
            {
                isDrag = false;
            }
        }
    }

    private bool ProcessSwipe()
    {
        // Distances are fractions of screen width, so the 0.08 threshold scales with the screen:
        // on a 1000-pixel screen, x 400 to 490 gives 0.09 and calls onRight.
        float distance = Mathf.Abs(endPoint - startPoint);
        if(distance > 0.08f)
        {
            if(endPoint > startPoint)
            {
                onRight();
            }
            else
            {
                onLeft();
            }
            return true;
        }
        return false;
    }

}
