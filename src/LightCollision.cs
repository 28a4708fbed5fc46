/*
 * Handles the player light's contacts and the saved progress. Touching a DarkBall, DarkEnemy or
 * DarkCube hides the player, stops LightMovement and reloads scene 2 after four seconds. Trigger
 * entries and exits set flags and prompts. StoreLight, called from outside, then lights the lamp
 * last entered, saves one more checkpoint for a checkpoint lamp and spawns a short-lived light
 * ball. Other triggers pause for a tutorial canvas, load scene 4 on death, set or clear the
 * Endgame flag, and raise stopMoving, which other scripts read to switch to boss-fight behaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LightCollision : MonoBehaviour
{
    /// <summary>
    /// Set on entering a CheckpointLamp trigger and cleared on leaving it or after storing; gates
    /// the checkpoint branch of StoreLight.
    /// </summary>
    bool getRightClick = false;
    /// <summary>
    /// Set on entering an Allies trigger and cleared on leaving it or once that lamp is lit.
    /// </summary>
    bool getAllyRightClick = false;
    public GameObject cam;
    /// <summary>
    /// This class only sets it, on BossFightEnter, and never clears it before a scene load.
    /// </summary>
    public bool stopMoving = false;
    public GameObject fourthText;
    public GameObject canvas;
    public GameObject lampText;
    public GameObject tutsText;
    public GameObject lightBall2;
    /// <summary>
    /// Null until the first trigger entry. StoreLight only reads it after an entry has set one of
    /// its flags, and that entry also sets this field.
    /// </summary>
    GameObject lastTrigger;
    public GameObject cube;

    void Start()
    {
        // Caps the whole application at 60 frames per second.
        Application.targetFrameRate = 60;
    }

    /// <summary>
    /// Hides the player and child 0 and stops LightMovement; Delay then reloads scene 2 four
    /// seconds later.
    /// </summary>
    void RestartGame()
    {
        GetComponent<MeshRenderer>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        GetComponent<LightMovement>().startGame = false;
        StartCoroutine(Delay());
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "DarkBall" || collision.transform.tag == "DarkEnemy" || collision.transform.tag == "DarkCube")
        {
            transform.GetChild(2).gameObject.SetActive(true);
            // Disabling the collider keeps later hits from calling RestartGame again while the
            // reload is pending.
            GetComponent<SphereCollider>().enabled = false;
            RestartGame();
        }
    }

    public void StoreLight()
	{
        if (getRightClick)
        {
            int checkpoint = PlayerPrefs.GetInt("Checkpoint");

            // Example: a saved checkpoint of 2 becomes 3. At the next load, LampScript disables
            // the colliders of lamps named 3 or lower.
            PlayerPrefs.SetInt("Checkpoint", checkpoint + 1);

            // Narrowing the box to 0.24 on x and making it solid turns the stored lamp from a
            // trigger into a solid collider.
            Vector3 size = lastTrigger.GetComponent<BoxCollider>().size;
            size.x = 0.24f;
            lastTrigger.GetComponent<BoxCollider>().size = size;
            lastTrigger.GetComponent<BoxCollider>().isTrigger = false;

            lastTrigger.transform.GetChild(0).gameObject.SetActive(true);
            getRightClick = false;
            SpawnLightBall();
        }

        if (getAllyRightClick)
        {
            // An ally lamp lights only once. If child 0 is already on, the flag stays set and
            // nothing happens.
            if (!lastTrigger.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                getAllyRightClick = false;
                lastTrigger.transform.GetChild(0).gameObject.SetActive(true);
                SpawnLightBall();
            }
        }
    }

    void SpawnLightBall()
	{
        // The spawned light ball is destroyed after 5 seconds.
        Destroy(Instantiate(lightBall2, transform.position, Quaternion.identity), 5);
    }

	private void OnTriggerExit(Collider other)
	{
        if (other.tag == "CheckpointLamp")
        {
            fourthText.SetActive(false);            
            getRightClick = false;
        }

        if (other.tag == "Allies")
        {
            lampText.SetActive(false);
            getAllyRightClick = false;
        }
    }

	void OnTriggerEnter(Collider other)
    {
        // Of any tag; StoreLight acts on it.
        lastTrigger = other.gameObject;

        // A timeScale of 0 also freezes WaitForSeconds delays until something else restores it.
        if(other.tag == "LightBallText")
		{
             other.gameObject.SetActive(false);
             canvas.SetActive(true);
             Time.timeScale = 0;
        }

        if (other.tag == "Allies" && !other.transform.GetChild(0).gameObject.activeInHierarchy)
        {
            lampText.SetActive(true);
        }

        if (other.tag == "Death")
        {
            SceneManager.LoadScene(4);
        }

        if(other.tag == "CheckpointLamp")
		{
            // Lamp "1" keeps fourthText's existing wording; every other checkpoint lamp replaces
            // it with the store prompt.
            if(other.name == "1")
			{
                fourthText.SetActive(true);
            }
			else
			{
                fourthText.SetActive(true);
                fourthText.GetComponent<Text>().text = "Tap the button to store light.";
            }
            
            getRightClick = true;
        }

        if(other.tag == "Endgame")
		{
            // Resets checkpoints to 0 and sets Endgame. ChangeLightColour, HiddenPath and
            // HiddenSceneChanges read that flag at their next Start.
            PlayerPrefs.SetInt("Checkpoint", 0);
            PlayerPrefs.SetInt("Endgame", 1);
            other.gameObject.SetActive(false);
        }

        if(other.tag == "BossFightEnter")
		{
            // Snaps the camera's z to -30 at once; CameraMovement then holds it there because
            // stopMoving is now true.
            Vector3 camPos = cam.transform.position;
            camPos.z = -30;
            cam.transform.position = camPos;
            stopMoving = true;
            tutsText.SetActive(true);
            cube.SetActive(false);
        }

        if(other.tag == "Allies")
		{
            getAllyRightClick = true;
        }

        if(other.tag == "NGU")
		{
            // Writes the checkpoint back unchanged and clears Endgame, so later scenes start in
            // their normal state.
            int checkpoint = PlayerPrefs.GetInt("Checkpoint");
            PlayerPrefs.SetInt("Checkpoint", checkpoint);
            PlayerPrefs.SetInt("Endgame", 0);
            other.gameObject.SetActive(false);
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(4);

        SceneManager.LoadScene(2);
    }
}
