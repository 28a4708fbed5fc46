/*
 * Spins this object about z at 80 degrees per second, reversed for objects named "Rotating (4)" or
 * "Rotating (5)".
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if(transform.name == "Rotating (4)" || transform.name == "Rotating (5)")
        {
           transform.Rotate(0, 0, -80 * Time.deltaTime);
        }
        else
        {
            transform.Rotate(0, 0, 80 * Time.deltaTime);
        }
    }
}
