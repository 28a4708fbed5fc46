/*
 * Opens the hidden path at Start by deactivating hiddenPathDoor when the saved Endgame flag is 1.
 */
using UnityEngine;

public class HiddenPath : MonoBehaviour
{
    public GameObject hiddenPathDoor;

    void Start()
    {
        if (PlayerPrefs.GetInt("Endgame") == 1)
        {
            hiddenPathDoor.SetActive(false);
        }
    }
}
