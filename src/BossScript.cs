/*
 * Once the linked light player reports stopMoving, starts a Spawn every 4 seconds. Each Spawn aims
 * child 1 at the PlayerLight object and restarts the Boss animation from its first frame.
 */
using UnityEngine;

public class BossScript : MonoBehaviour
{
    public GameObject cube;
    public LightCollision lightPlayer;
    bool once = false;

    // Update is called once per frame
    void Update()
    {
        if (lightPlayer.stopMoving && !once)
        {
            InvokeRepeating("Spawn", 4, 4);
            once = true;
        }
    }

    void Spawn()
    {
        transform.GetChild(1).LookAt(GameObject.FindGameObjectWithTag("PlayerLight").transform);
        GetComponent<Animator>().Play("Boss", -1, 0);
    }
}
