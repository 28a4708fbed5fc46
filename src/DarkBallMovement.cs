/*
 * Aims a dark ball once at Start at the PlayerLight object, then moves it along that heading at 6
 * units per second.
 */
using UnityEngine;

public class DarkBallMovement : MonoBehaviour
{
    void Start()
    {
        transform.LookAt(GameObject.FindGameObjectWithTag("PlayerLight").transform);
    }

    void Update()
    {
        transform.Translate(0, 0, 6 * Time.deltaTime);
    }
}
