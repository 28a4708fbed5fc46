/*
 * Makes the camera trail objectToFollow. Each frame it eases toward the target plus an offset
 * measured 0.1 seconds after Start. It then eases z toward -11.98 in normal play, or -30 once the
 * followed object's LightCollision reports stopMoving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    Vector3 offset;
    public Transform objectToFollow;
    public LightMovement lightPlayer;
    void Start()
    {
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);
        offset = transform.position - objectToFollow.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Until Delay runs, offset is still zero, so for the first frames the camera eases toward
        // the target itself.
        transform.position = Vector3.Lerp(transform.position, objectToFollow.position + offset, 2 * Time.deltaTime);

        Vector3 temp = transform.position;

        if(!objectToFollow.GetComponent<LightCollision>().stopMoving)
        {
            temp.z = -11.98f;
        }
        else
        {
            temp.z = -30f;            
        }

        // The factor of 10 is five times the follow factor, so the depth target pulls harder than
        // the first lerp's z.
        transform.position = Vector3.Lerp(transform.position, temp, 10 * Time.deltaTime);
    }
}
