using UnityEngine;

public class LightMovement : MonoBehaviour
{
    /// <summary>
    /// LightCollision clears this when the player is hit, so input no longer moves it.
    /// </summary>
    public bool startGame = true;

    // Update is called once per frame
    void Update()
    {
        if (startGame)
        {
            transform.Translate(Input.GetAxis("Horizontal") * 5 * Time.deltaTime, Input.GetAxis("Vertical") * 5 * Time.deltaTime, 0);
        }
    }
}
