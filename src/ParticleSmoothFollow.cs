/*
 * Eases this object toward the tagged particle target's position plus a world offset, and toward
 * its rotation, each physics step, re-finding the target by tag if it is lost.
 */
using UnityEngine;

public class ParticleSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float smoothSpeedPosition;
    public float smoothSpeedRotation;
    public Vector3 offset;

    private void FixedUpdate()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("particleTarget").GetComponent<Transform>();
        }
        //Camera Position
        Vector3 desirePosition = target.position + offset;
        Vector3 smothPosition = Vector3.Lerp(transform.position, desirePosition, smoothSpeedPosition * Time.deltaTime);
        transform.position = smothPosition;

        //Camera Rotation
        Quaternion desireRotation = target.rotation;
        // Position and rotation use separate speeds, so the effect can trail behind in position
        // yet turn quickly, or the reverse.
        Quaternion smothRotation = Quaternion.Lerp(transform.rotation, desireRotation, smoothSpeedRotation * Time.deltaTime);

        transform.rotation = smothRotation;
        
    }
}
