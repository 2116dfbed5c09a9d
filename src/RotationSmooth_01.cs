/*
 * Eases the local rotation toward a yaw of up to ±tiltAngle degrees around local Y, chosen by the
 * Horizontal axis.
 */
using UnityEngine;

public class RotationSmooth_01 : MonoBehaviour
{
    public float smooth = 5f;
    public float tiltAngle = 60f;

    
    void FixedUpdate()
    {
        float tiltAroundZ = Input.GetAxis("Horizontal") * tiltAngle;
       

        Quaternion target = Quaternion.Euler(0f, tiltAroundZ, 0f);


        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so each step closes that
        // fraction times smooth of the gap.
        transform.localRotation = Quaternion.Slerp( transform.localRotation,  target, Time.deltaTime * smooth);
    }
}
