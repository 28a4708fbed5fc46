/*
 * Fires lightBall from child 3's position and rotation when Spawn is called, at most once per
 * second. Each shot clears shoot, and Delay sets it back after 1 second. Nothing fires while the
 * mesh is hidden, and each ball is destroyed after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnLightBalls : MonoBehaviour
{
    bool shoot = true;

    GameObject temp;
    public GameObject lightBall;

    public void Spawn()
    {
        if (shoot && GetComponent<MeshRenderer>().enabled)
        {
            temp = Instantiate(lightBall, transform.GetChild(3).position, transform.GetChild(3).rotation);

            Destroy(temp, 3);

            shoot = false;

            StartCoroutine(Delay());
        }
    }

    IEnumerator Delay()
	{
        yield return new WaitForSeconds(1.0f);
        shoot = true;
    }
}
