/*
 * Copies the amortisseur transform's world rotation onto this object every frame.
 */
using UnityEngine;

public class VisualSterring : MonoBehaviour
{
    public Transform amortisseur;

    private void Update()
    {
        transform.rotation = amortisseur.transform.rotation;
    }
}
