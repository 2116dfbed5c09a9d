/*
 * Spawns myPrefab at the target's position on every frame that "i" is held, but only while no
 * object tagged "chariot" exists.
 */
using UnityEngine;

public class DeliveryStationReception : MonoBehaviour
{
    public GameObject myPrefab;
    public Transform target;
    public GameObject chariot;

    // Update is called once per frame
    void Update()
    {
        // The tag is looked up again every frame, so spawning stops as soon as any chariot-tagged
        // object appears.
        chariot = GameObject.FindGameObjectWithTag("chariot");

        if(chariot == null)
        {
            if (Input.GetKey("i"))
            {
                Instantiate(myPrefab, target.position, Quaternion.identity);
            }
        }
    }
}
