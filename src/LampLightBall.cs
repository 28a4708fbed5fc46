/*
 * Keeps a light ball hovering at child 1 of the nearest lamp, easing toward it each frame. During
 * the boss fight, signalled by stopMoving on the PlayerLight object, it picks among Allies-tagged
 * lamps; otherwise it picks among CheckpointLamp objects.
 */
using UnityEngine;

public class LampLightBall : MonoBehaviour
{
	/// <summary>
	/// Returns the nearest lamp by straight-line distance, or null for an empty array.
	/// </summary>
	Transform GetClosestLamp(GameObject[] lamps)
	{
		Transform tMin = null;
		float minDist = Mathf.Infinity;
		Vector3 currentPos = transform.position;
		foreach (GameObject t in lamps)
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

    void Update()
    {
        if(GameObject.FindGameObjectWithTag("PlayerLight").GetComponent<LightCollision>().stopMoving)
        {
            transform.position = Vector3.Lerp(transform.position, GetClosestLamp(GameObject.FindGameObjectsWithTag("Allies")).GetChild(1).position, 10 * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.Lerp(transform.position, GetClosestLamp(GameObject.FindGameObjectsWithTag("CheckpointLamp")).GetChild(1).position, 10 * Time.deltaTime);
        }
    }
}
