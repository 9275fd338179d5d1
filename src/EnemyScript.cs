/*
 * Ends the run when the Player enters an enemy trigger. It plays the crash sound and particles,
 * halts tap movement, stops edge scoring and progress-bar filling, and shows GamePlayHandler's
 * failure screen. isFail is static and set true in OnEnable, so across all enemies only the first
 * hit after enabling counts.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

    CarClass mycarclass;
    GamePlayHandler myGamePlayclass;
    public static bool isFail;
    EdgeScoreScript[] myEdgeScore;

    private void Awake()
    {
        myGamePlayclass = FindObjectOfType<GamePlayHandler>();
        mycarclass = FindObjectOfType<CarClass>();
        myEdgeScore = FindObjectsOfType<EdgeScoreScript>();
    }
    private void OnEnable()
    {
        isFail = true;
    }
    // Update is called once per frame
    void Update () {
	
	}
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") & isFail)
        {
            CarClass.isProgressBar = false;
            FindObjectOfType<ParticleScript>().crashParticleEmitter();
            GameFail();
            isFail = false;
        }
    }
    void GameFail() {
        mycarclass.carIdleSound.Stop();
        mycarclass.carCrashSound.Play();
        CarClass.isTap = false;
        EdgeScoreScript.isScoring = false;
        myGamePlayclass.ShowGameFail();
    }
}
