/*
 * Each physics step, eases the camera toward the tagged target plus a world-space offset, then
 * aims it at a second tagged transform.
 */
using UnityEngine;

public class CameraHelicoBehaviour : MonoBehaviour
{
    public Transform lookAtTarget;
    public Transform target;
    //Asset SmoothSpeed Global variable
    public float smoothSpeed;
    public Vector3 offset;

    void FixedUpdate()
    {
        if (lookAtTarget == null)
        {
            lookAtTarget = GameObject.FindGameObjectWithTag("camera_lookAtTarget").GetComponent<Transform>();
        }
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("camera_target").GetComponent<Transform>();
        }
        Vector3 desirePosition = target.position + offset;
        // With smoothSpeed 5 and a 0.02 s fixed step, t is 0.1, so the camera covers a tenth of
        // the remaining gap each step.
        Vector3 smothPosition = Vector3.Lerp(transform.position, desirePosition, smoothSpeed * Time.deltaTime);
        transform.position = smothPosition;
        transform.LookAt(lookAtTarget);


    }

   
}   
