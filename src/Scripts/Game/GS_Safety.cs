/*
 * Holds a safety's trigger behaviour and its public engaged flag, returned by IsEngaged.
 */
using UnityEngine;

public class GS_Safety : MonoBehaviour
{
    public enum TriggerBehaviour
    {
        Blocked,
    };

    public TriggerBehaviour triggerBehaviour;
    public bool engaged;

    public bool IsEngaged()
    {
        return engaged;
    }
}
