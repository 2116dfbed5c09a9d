/*
 * Snaps the scene objects named Camera_TPS and Camera_helico to this object's position and
 * rotation whenever either reference is missing or T or R is pressed.
 */
using UnityEngine;

public class RespawnCamera : MonoBehaviour
{
    public Transform playerCameraTPS;
    public Transform playerCameraHelico;

    private void Update()
    {
      if(playerCameraTPS == null || playerCameraHelico == null || Input.GetKeyDown("t") || Input.GetKeyDown("r"))
        {
            // Both cameras are found by name again on every trigger, so a destroyed camera's
            // reference is replaced by whatever object now carries that name.
            playerCameraTPS = GameObject.Find("Camera_TPS").GetComponent<Transform>();
            playerCameraHelico = GameObject.Find("Camera_helico").GetComponent<Transform>();
            playerCameraTPS.transform.position = transform.position;
            playerCameraTPS.transform.rotation = transform.rotation;
            playerCameraHelico.transform.position = transform.position;
            playerCameraHelico.transform.rotation = transform.rotation;
        }       
    }
}
