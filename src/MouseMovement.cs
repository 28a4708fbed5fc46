using UnityEngine;

public class MouseMovement : MonoBehaviour
{
	// Update is called once per frame
	void Update()
	{
	}
}
