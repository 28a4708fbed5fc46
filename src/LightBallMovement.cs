/*
 * Steers a light ball each frame. If the nearest DarkEnemy-tagged object is close enough and its
 * mesh is still shown, the ball faces it and flies forward at 10 units per second. Otherwise it
 * drifts along its local x axis at the same speed. The homing range is 30 units during the boss
 * fight, when the PlayerLight object reports stopMoving, and 10 units otherwise.
 */
using UnityEngine;

public class LightBallMovement : MonoBehaviour
{
    /// <summary>
    /// Nearest object by straight-line distance, first on ties; returns null for an empty array.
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
        if (GameObject.FindGameObjectWithTag("PlayerLight").GetComponent<LightCollision>().stopMoving)
        {
            // Each GetClosestEnemy call rescans the tag. A dead enemy keeps its tag but hides its
            // mesh, so while the nearest enemy is a dead one the ball drifts rather than homing on
            // a farther live one.
            if ((Vector3.Distance(transform.position, GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")).position) < 30) 
                && GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")).GetComponent<MeshRenderer>().enabled)
            {
                transform.LookAt(GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")));
                transform.Translate(0, 0, 10 * Time.deltaTime);
            }
            else
            {
                // Example: at the 60 fps cap this moves about 0.17 units per frame.
                transform.Translate(10 * Time.deltaTime, 0, 0);
            }
        }
        else
        {
            if ((Vector3.Distance(transform.position, GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")).position) < 10) && GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")).GetComponent<MeshRenderer>().enabled)
            {
                transform.LookAt(GetClosestEnemy(GameObject.FindGameObjectsWithTag("DarkEnemy")));
                transform.Translate(0, 0, 10 * Time.deltaTime);
            }
            else
            {
                transform.Translate(10 * Time.deltaTime, 0, 0);
            }
        }
    }
}
