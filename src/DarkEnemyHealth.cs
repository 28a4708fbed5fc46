/*
 * On the first frame health is zero or less, kills the dark enemy. It hides the mesh and turns off
 * its collider, shooting and this script. It then plays the Blast sound and swaps child 0 for
 * child 1.
 */
using UnityEngine;

public class DarkEnemyHealth : MonoBehaviour
{
    /// <summary>
    /// With the default of 0, the enemy dies on its first frame.
    /// </summary>
    public int health = 0;

    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
		{
            GetComponent<MeshRenderer>().enabled = false;
            GetComponent<Collider>().enabled = false;
            GetComponent<SpawnDarkBalls>().enabled = false;
            // Disabling this component stops Update, so the death steps run once.
            GetComponent<DarkEnemyHealth>().enabled = false;

            GameObject.FindGameObjectWithTag("Blast").GetComponent<AudioSource>().Play();
            transform.GetChild(1).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
            GetComponent<AudioSource>().Stop();

        }
    }
}
