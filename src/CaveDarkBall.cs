using UnityEngine;

public class CaveDarkBall : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
		// Moves along its local forward axis, so the rotation at spawn sets its heading.
		transform.Translate(0, 0, 10 * Time.deltaTime);
	}
}
