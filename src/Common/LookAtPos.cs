using UnityEngine;

/// <summary>
/// Turns this object to face lookTarget again on every frame.
/// </summary>
public class LookAtPos : MonoBehaviour
{

    public Transform lookTarget;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(lookTarget);
    }
}
