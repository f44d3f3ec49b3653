/*
 * Drives the trigger animation value each frame, from direct interaction or from the flag set by
 * SetTrigger. When the safety is engaged and its trigger behaviour is Blocked, the value is forced
 * to zero and the rest of Update is skipped. Otherwise only hold-type interactables are updated.
 */
using UnityEngine;

public class GS_UserInput : MonoBehaviour
{

    public GS_Animation interTrigger;
    public GS_Safety safety;

    bool exTriggerInput;

    // Use this for initialization
    void Start()
    {
        safety = GetComponent<GS_Safety>();
    }

    // Update is called once per frame
    void Update()
    {
        if (safety != null)
        {
            if (safety.IsEngaged() && safety.triggerBehaviour == GS_Safety.TriggerBehaviour.Blocked)
            {
                interTrigger.SetValue(0f);
                return;
            }
        }

        if (interTrigger.GetInteractable().interactionType == GS_Interactable.InteractionType.Hold)
        {
            float targetInput = 0f;
            // While held, the target is only deltaTime*10 above the value, so the value rises at
            // 10 per second. On release the target is 0, and the value falls at up to 125 per
            // second.
            if (interTrigger.IsInteracting() || exTriggerInput)
                targetInput = interTrigger.GetValue() + Time.deltaTime * 10f;

            interTrigger.SetValue(Mathf.MoveTowards(interTrigger.GetValue(), targetInput, Time.deltaTime * 125f));
        }
    }

    public void SetTrigger(bool b)
    {
        exTriggerInput = b;
    }


    public float GetTriggerValue()
    {
        return interTrigger.GetValue();
    }

    public bool IsTriggerInteracting()
    {
        return interTrigger.IsInteracting();
    }
}
