/*
 * Every 0.1 seconds, spawns a ball at this object's x and z with a random y between -64 and -39.9.
 * Each ball is destroyed 2 seconds later.
 */
using UnityEngine;

public class SpawnMiniGame : MonoBehaviour
{
    public GameObject ball;
    float y;

    void Start()
    {
        InvokeRepeating("Spawn", 0.1f, 0.1f);
    }

    void Spawn()
    {
        y = Random.Range(-39.9f, -64);
        
        Vector3 position = new Vector3(transform.position.x, y, transform.position.z);

        Destroy(Instantiate(ball, position, Quaternion.identity), 2);
    }
}
