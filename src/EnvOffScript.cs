/*
 * Deactivates the assigned old environment object when the Player enters this trigger.
 */
using UnityEngine;

public class EnvOffScript : MonoBehaviour {
    public GameObject oldEnv;
	// Use this for initialization
	void Start () {
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            oldEnv.SetActive(false);
        }
    }
}
