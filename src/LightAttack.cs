/*
 * Handles what a light ball touches. Passing the player, a dark ball or an ally lamp leaves it
 * active. Hitting a DarkEnemy takes one health point. On that hit, and on any other trigger, the
 * ball hides its mesh, freezes movement and shows child 2, and Delay deactivates it half a second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightAttack : MonoBehaviour
{
    void Stop()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
        gameObject.GetComponent<LightBallMovement>().enabled = false;
        StartCoroutine(Delay());
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.5f);

        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PlayerLight" || other.tag == "DarkBall")
        {
            gameObject.SetActive(true);
        }
        else if(other.tag == "Allies")
        {
            gameObject.SetActive(true);
        }
        else if (other.tag == "DarkEnemy")
        {   
            // DarkEnemyHealth reacts to this decrement in its next Update.
            other.GetComponent<DarkEnemyHealth>().health--;
            Stop();
            transform.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            Stop();
            transform.GetChild(2).gameObject.SetActive(true);
        }
    }    
}
