/*
 * When the Player enters the trigger, collects the diamond: plays its animation and sound, adds
 * one to the saved "Diamond" count and label, and hides itself. isDiamond is static, so after one
 * pickup all diamonds ignore the Player until checkPosScript re-arms the flag at the next target.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondScript : MonoBehaviour {
    public static bool isDiamond ;
    int diamondCol;
    GamePlayHandler myGamePlayHandler;
    private void Start()
    {
        myGamePlayHandler = FindObjectOfType<GamePlayHandler>();
        isDiamond = true;
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") & isDiamond)
        {
            myGamePlayHandler.DiamondAnimCall();
            GameObject.Find("diamond").GetComponent<AudioSource>().Play();
            diamondCol = PlayerPrefs.GetInt("Diamond") + 1;
            myGamePlayHandler.DiamondText.text = diamondCol.ToString();
            PlayerPrefs.SetInt("Diamond",diamondCol);
            isDiamond = false;
            gameObject.SetActive(false);
        }
    }
}
