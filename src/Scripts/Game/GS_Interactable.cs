/*
 * Tracks whether the mouse is held on this object: Unity's mouse-down message sets the flag and
 * mouse-up clears it.
 */
using UnityEngine;

public class GS_Interactable : MonoBehaviour
{
    public enum InteractionType
    {
        Hold,
    };

    public InteractionType interactionType;

    bool interacting;

    void OnMouseDown()
    {
        interacting = true;
    }

    void OnMouseUp()
    {
        interacting = false;
    }

    public bool IsInteracting()
    {
        return interacting;
    }
}
