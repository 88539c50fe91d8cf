/*
 * Fires the assigned UnityEvent when a click is released over this object's collider.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonX : MonoBehaviour
{
    public UnityEvent events;
    void OnMouseUpAsButton()
    {
        if (events != null)
            events.Invoke();
    }
}
