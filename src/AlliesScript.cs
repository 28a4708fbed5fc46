/*
 * Runs an ally lamp during the boss fight. Once the PlayerLight object reports stopMoving, it
 * starts a Spawn every 2 seconds and opens a 5-second window through Delay. While that window is
 * active, each Spawn fires lightBall from child 1 toward the nearest DarkEnemy. If child 0 turns
 * on during the fight, the window restarts and active is set; Delay later clears active and hides
 * child 0 again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlliesScript : MonoBehaviour
{
    /// <summary>
    /// Guards the one-time start of the repeating Spawn. It is never reset, so Spawn keeps running
    /// and only active decides whether it fires.
    /// </summary>
    bool once = false;
    public GameObject lightBall;
    /// <summary>
    /// Lets the window open only once per lighting, until Delay clears it again.
    /// </summary>
    bool once2 = false;
    public bool active = false;

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(5);

        active = false;
        once2 = false;
        transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Scans linearly and keeps the smallest distance, so the first of equal distances wins. An
    /// empty array returns null.
    /// </summary>
    Transform GetClosestEnemy(GameObject[] enemies)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;
        foreach (GameObject t in enemies)
        {
            float dist = Vector3.Distance(t.transform.position, currentPos);
            if (dist < minDist)
            {
                tMin = t.transform;
                minDist = dist;
            }
        }
        return tMin;
    }

    // Update is called once per frame
    void Update()
    {
        GameObject player = GameObject.FindGameObjectWithTag("PlayerLight");

        if (player.activeInHierarchy && player.GetComponent<LightCollision>().stopMoving && !once)
        {
            InvokeRepeating("Spawn", 2, 2);
            once = true;
            StartCoroutine(Delay());
        }

        if (transform.GetChild(0).gameObject.activeInHierarchy && !once2 && GameObject.FindGameObjectWithTag("PlayerLight").GetComponent<LightCollision>().stopMoving)
        {
            once2 = true;
            // Restarts the window, so the Delay begun at the boss-fight start cannot close it early.
            StopAllCoroutines();
            StartCoroutine(Delay());
            active = true;
        }
    }

    void Spawn()
    {
        if (active)
        {
            GameObject ball = Instantiate(lightBall, transform.GetChild(1).position, Quaternion.identity);
            // With no DarkEnemy left, LookAt receives null.
            ball.transform.LookAt(GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")));
        }
    }
}
