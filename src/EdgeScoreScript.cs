using UnityEngine;

public class EdgeScoreScript : MonoBehaviour {
    public static bool isScoring;
    int diamondCol;
    GamePlayHandler myGamePlayHandler;
    checkPosScript myCheckPOS;
    private void Start()
    {
        myGamePlayHandler = FindObjectOfType<GamePlayHandler>();
        myCheckPOS = FindObjectOfType<checkPosScript>();
        isScoring = true;
    }
    /// <summary>
    /// Adds 2 to the score whenever the Player leaves this trigger, until a crash clears isScoring.
    /// The score text is not refreshed here.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player") & isScoring)
        {
            myGamePlayHandler.TextAnimOff();
            myGamePlayHandler.TextAnimCall();
            checkPosScript.CurrentScore += 2;
        }
    }
}
