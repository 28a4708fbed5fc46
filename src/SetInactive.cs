using UnityEngine;

public class SetInactive : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // The parent must have a MeshRenderer; once it's hidden this object switches itself off.
        if (!transform.parent.GetComponent<MeshRenderer>().enabled)
        {
            gameObject.SetActive(false);
        }
    }
}
