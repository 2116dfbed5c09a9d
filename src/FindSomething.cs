/*
 * Searches each frame for an object tagged bob; bobIsHere is true only while the search finds one.
 */
using UnityEngine;

public class FindSomething : MonoBehaviour
{
    public GameObject bobPrefab;
    public bool bobIsHere;

    private void Start()
    {
        
    }

    private void Update()
    {
        bobPrefab = GameObject.FindGameObjectWithTag("bob");

        if(bobPrefab != null)
        {
            bobIsHere = true;
        }

        else bobIsHere = false;
    }
}
