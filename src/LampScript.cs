using UnityEngine;

public class LampScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        int checkpoint = PlayerPrefs.GetInt("Checkpoint");

        int lampNo;
        int.TryParse(transform.name, out lampNo);

        // Already-saved lamps lose their collider; unparsable names count as lamp 0.
        if (lampNo <= checkpoint)
        {
            GetComponent<BoxCollider>().enabled = false;
        }
    }
}
