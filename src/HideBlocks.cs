using UnityEngine;

public class HideBlocks : MonoBehaviour
{
	public GameObject[] blocks;
	public GameObject[] enemies;

	// Update is called once per frame
	void Update()
	{
		// Index-paired: a defeated enemy's hidden renderer disables blocks[i], so blocks needs at
		// least enemies.Length entries.
		for (int i = 0; i < enemies.Length; i++)
		{
			if (!enemies[i].GetComponent<MeshRenderer>().enabled)
			{
				blocks[i].SetActive(false);
			}
		}
	}
}
