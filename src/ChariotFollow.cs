/*
 * Each physics step, sets the attached rigidbody's center of mass to the sum of three marker
 * transforms' local positions.
 */
using UnityEngine;

public class ChariotFollow : MonoBehaviour
{
    private Rigidbody rb;
    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        rb.centerOfMass = centerOfMass1.localPosition + centerOfMass2.localPosition + centerOfMass3.localPosition;
    }
}
