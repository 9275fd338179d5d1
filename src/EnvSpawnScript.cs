/*
 * Counts Player entries into spawn triggers in the static no, which Start resets to 0. The first
 * entry calls level2spawn and each later entry calls level3spawn. Every entry also enables all
 * EnemyScript components found at Start, and that re-arms their isFail flag.
 */
using UnityEngine;

public class EnvSpawnScript : MonoBehaviour {
    public static int no;
    EnemyScript[] myEnemyScript;
	// Use this for initialization
	void Start () {
        no = 0;
        myEnemyScript = FindObjectsOfType<EnemyScript>();
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            no += 1;
            if (no == 1)
            {
                FindObjectOfType<GamePlayHandler>().level2spawn();
            }
            else {

                FindObjectOfType<GamePlayHandler>().level3spawn();
            }
            foreach (var item in myEnemyScript)
            {
                item.enabled = true;
            }
        }
    }
}
