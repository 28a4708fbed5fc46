/*
 * Makes a dark enemy shoot at lightPlayer on a timer: every 3 seconds for "DarkEnemy2 (4)" and
 * every 1.5 seconds otherwise. A shot fires only while lightPlayer is active and this enemy's mesh
 * is shown, so a dead enemy stops firing. BossEnemy fires one darkBall within 50 units. Other
 * enemies fire within 10 units: the cave enemy fires three darkBall2 copies and the rest fire one
 * darkBall.
 */
using UnityEngine;

public class SpawnDarkBalls : MonoBehaviour
{
    public GameObject darkBall;
    public GameObject darkBall2;

    public GameObject lightPlayer;

    // Start is called before the first frame update
    void Start()
    {
        if(transform.name == "DarkEnemy2 (4)")
		{
            InvokeRepeating("Spawn", 3, 3);
        }
		else
		{
            InvokeRepeating("Spawn", 1.5f, 1.5f);
        }
    }

    void Spawn()
    {
        if (lightPlayer.activeInHierarchy && GetComponent<MeshRenderer>().enabled)
        {
            // A BossEnemy farther than 50 units falls through to the 10-unit test, which it then
            // also fails.
            if (transform.name == "BossEnemy" && Vector3.Distance(transform.position, lightPlayer.transform.position) < 50)
            {
                Destroy(Instantiate(darkBall, transform.position, Quaternion.identity), 8);
            }
            else if (Vector3.Distance(transform.position, lightPlayer.transform.position) < 10)
            {
                if (transform.name == "DarkEnemy2Cave")
                {
                    GameObject darkBallTemp = Instantiate(darkBall2, transform.position, Quaternion.identity);

                    // Offsets of +3 and -3 on y stack the three balls vertically.
                    Vector3 ypos = new Vector3(transform.position.x, transform.position.y + 3, transform.position.z);
                    Vector3 ypos2 = new Vector3(transform.position.x, transform.position.y - 3, transform.position.z);

                    GameObject darkBallTemp2 = Instantiate(darkBall2, ypos, Quaternion.identity);
                    GameObject darkBallTemp3 = Instantiate(darkBall2, ypos2, Quaternion.identity);

                    darkBallTemp.transform.LookAt(GameObject.FindGameObjectWithTag("PlayerLight").transform);

                    // Copying the middle ball's aim makes all three fly parallel, so the outer two
                    // pass 3 units above and below the player.
                    darkBallTemp2.transform.rotation = darkBallTemp.transform.rotation;
                    darkBallTemp3.transform.rotation = darkBallTemp.transform.rotation;
                }
                else
                {
                    // The single ball is destroyed after 4 seconds.
                    Destroy(Instantiate(darkBall, transform.position, Quaternion.identity), 4);
                }
            }
        }
    }
}
