/*
 * Turns this object toward lookAtTarget each frame, using bob's up axis for roll.
 */
using UnityEngine;

public class DesignAmortiLookAt : MonoBehaviour
{
    public Transform lookAtTarget;
    public Transform bob;

    private void Update()
    {
        transform.LookAt(lookAtTarget, bob.transform.up);
    }
}
