using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {
    public GameObject GamePlayButtons, MainMenuButtons, ShopeBox;
    public Text BestScoreText;

    /// <summary>
    /// Shows the saved best score and signs in, so that a beaten best score can be posted.
    /// </summary>
    void Start () {
        BestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();
        GameManagerGPGS.Instance.Authenticate();
    }
}
