/*
 * Switches between two states: SetActive enables the collider, shows forActive and hides
 * forDisable, and SetDisable does the reverse. Each object is toggled only when its activeSelf
 * differs from the wanted state.
 */
using UnityEngine;


public class ActiveDisablePaire : MonoBehaviour
{
    public Collider2D colliderEvent;

    public GameObject forActive;
    public GameObject forDisable;

    public void SetActive()
    {
        colliderEvent.enabled = true;

        if (!forActive.activeSelf)
            forActive.SetActive(true);

        if (forDisable.activeSelf)
            forDisable.SetActive(false);
    }

    public void SetDisable()
    {
        colliderEvent.enabled = false;

        if (!forDisable.activeSelf)
            forDisable.SetActive(true);

        if (forActive.activeSelf)
            forActive.SetActive(false);
    }
}
