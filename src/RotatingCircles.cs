/*
 * Spins each circle about z at 5 degrees per second, alternating direction by index. Even indices
 * turn positive and odd ones negative, so circles 0 and 1 counter-rotate.
 */
using UnityEngine;

public class RotatingCircles : MonoBehaviour
{
    public GameObject[] circles;
    // Update is called once per frame
    void Update()
    {
        for(int i = 0; i < circles.Length; i++)
        {
            if(i % 2 == 0)
            {
                circles[i].transform.Rotate(0, 0, 5 * Time.deltaTime);
            }
            else
            {
                circles[i].transform.Rotate(0, 0, -5 * Time.deltaTime);
            }
        }
    }
}
