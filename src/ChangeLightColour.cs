/*
 * When the saved Endgame flag is 1, recolours this object red. That covers its mesh material, the
 * start colour of the particle system on child 0 and the light on child 1.
 */
using UnityEngine;

public class ChangeLightColour : MonoBehaviour
{
    public Material red;

    void Start()
    {
        if(PlayerPrefs.GetInt("Endgame") == 1)
		{
            GetComponent<MeshRenderer>().material = red;

            ParticleSystem.MainModule module = transform.GetChild(0).GetComponent<ParticleSystem>().main;
            module.startColor = Color.red;

            transform.GetChild(1).GetComponent<Light>().color = Color.red;
        }
    }
}
