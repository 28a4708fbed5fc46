/*
 * At Start, if the saved Endgame flag is 1, shows the red and mind objects and hides the text and
 * cube objects. Otherwise the scene stays as set up.
 */
using UnityEngine;

public class HiddenSceneChanges : MonoBehaviour
{
    public GameObject red;
    public GameObject mind;
    public GameObject text;
    public GameObject cube;

    void Start()
    {
        if (PlayerPrefs.GetInt("Endgame") == 1)
        {
            red.SetActive(true);
            mind.SetActive(true);
            text.SetActive(false);
            cube.SetActive(false);
        }
    }
}
