/*
 * Turns this object to face lookAtTarget on every physics step.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
    public Transform lookAtTarget;

    void FixedUpdate()
    {
        transform.LookAt(lookAtTarget);
    }
}
