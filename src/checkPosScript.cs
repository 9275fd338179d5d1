using UnityEngine;
using UnityEngine.UI;

public class checkPosScript : MonoBehaviour {
    public Transform startpos, endpos;
    public GameObject car;
    TestLookAt lookatscript;
    CarClass myCarClass;
    public static int CurrentScore;
    public Text CurrentScoreText;
    public static bool isCheck;

    private void Awake()
    {
        lookatscript = FindObjectOfType<TestLookAt>();
        myCarClass = FindObjectOfType<CarClass>();
        CurrentScore = 0;
        isclick = false;
    }
    // Update is called once per frame
	void Update () {
        // Fires once per tap: the car must be within 4 units, with isclick and isCheck set by
        // onTapClick. Clearing isCheck stops a repeat.
        if (CarClass.Distance < 4 & isclick & isCheck) {
            
                ScriptEnable();
            isCheck = false;
        }
	}
  public static  bool isclick = false;
    /// <summary>
    /// Rewards reaching a target with +1 score. It re-arms diamonds and tapping and advances the
    /// look-ahead. It adds 0.05 to the bar, so 20 targets fill it and show the level-complete
    /// dialog, until a crash clears isProgressBar.
    /// </summary>
    public void ScriptEnable(){
        myCarClass.NextTargetcall();
        CurrentScore += 1;
        CurrentScoreText.text = CurrentScore.ToString();
        DiamondScript.isDiamond = true;
        myCarClass.enabled = true;
        CarClass.isTapClick = true;
        myCarClass.SkidSound.Play();
        CarClass.isSound = true;
        myCarClass.carIdleSound.Play();
        if (CarClass.isProgressBar)
        {
            myCarClass.ProgressBar.fillAmount += 0.05f;
            if (myCarClass.ProgressBar.fillAmount == 1)
            {
                myCarClass.CompleteDia.SetActive(true);
            }
        }
        isclick = false;
    }
}
