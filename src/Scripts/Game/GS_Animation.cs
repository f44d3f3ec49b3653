/*
 * Holds a control's value clamped to 0 to 1, so 1.4 is stored as 1, and reports whether its linked
 * GS_Interactable is held.
 */
using UnityEngine;

public class GS_Animation : MonoBehaviour
{
    public GS_Interactable interactable;

    float value;

    public void SetValue(float v)
    {
        value = Mathf.Clamp01(v);
    }

    public float GetValue()
    {
        return value;
    }

    public GS_Interactable GetInteractable()
    {
        return interactable;
    }

    public bool IsInteracting()
    {
        return interactable.IsInteracting();
    }
}
