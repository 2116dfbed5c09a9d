/*
 * Drives the object from input: Horizontal rolls it around local Z at up to mySpeedRotation
 * degrees per second, and Vertical moves it along local X by up to mySpeedPosition units per
 * physics step.
 */
using UnityEngine;

public class Rotation_01 : MonoBehaviour
{
    public float mySpeedRotation = 10f;
    public float mySpeedPosition = 10f;
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        float rota = Input.GetAxis("Horizontal") * mySpeedRotation;
        float posi = Input.GetAxis("Vertical") * mySpeedPosition;

        transform.Rotate(0, 0, rota * Time.deltaTime, Space.Self);
        transform.Translate(posi, 0, 0);
    }
}
