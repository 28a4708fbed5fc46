/*
 * Moves a mini-game ball along its negative x axis at 30 units per second and destroys it on
 * colliding with a Shield-tagged object.
 */
using UnityEngine;

public class MiniBall : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        transform.Translate(-30 * Time.deltaTime, 0, 0);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "Shield")
        {
            Destroy(gameObject);
        }
    }
}
