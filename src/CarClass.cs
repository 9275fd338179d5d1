/*
 * Moves the player's car through a chain of target points, one tap at a time, using static flags
 * shared with the other gameplay scripts to gate input and sounds. Awake resets those statics,
 * spawns a "Targets" prefab from Resources beside the car, and sets i to -1 and j to 0. Each tap
 * advances i to the next child of Targets as endMarker, and checkPosScript calls NextTargetcall
 * once the markers are close.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarClass : MonoBehaviour {
    public float speed = 1.0F;
    public Transform startMarker;
    public Transform endMarker;
    public Transform NextTarget;
    public static bool isTap;
    public GameObject Targets;
    public static int i = -1;
    public static int j;
    TestLookAt lookatscript;
    checkPosScript mycheckPos;
    bool isSkid;
    public AudioSource carMovingSound,carIdleSound,carCrashSound,SkidSound;
    public static bool isSound;
    public Transform gameplayscene,TargetPos;
    public static bool isTapClick;
    public static float Distance;
    public static bool isDistance;
    public Image ProgressBar;
    public GameObject CompleteDia;
    public Text CompleteText;
    public static bool isProgressBar ;

    private void Awake()
    {
        isDistance = true;
        isTap = false;
        lookatscript = FindObjectOfType<TestLookAt>();
        mycheckPos = FindObjectOfType<checkPosScript>();
        isSound = true;
        isSkid = true;
        isTapClick = true;
        isProgressBar = true;
        TargetSpawn();
        i = -1;
        j = 0;
    }
    public void TargetSpawn() {
        Targets = Instantiate(Resources.Load("Targets")) as GameObject;
        Targets.transform.parent = transform.parent;
        Targets.transform.position = TargetPos.transform.position;
        Targets.transform.rotation = TargetPos.transform.rotation;
    }
    // Update is called once per frame
	void Update () {
        if (isTap) {
            // The factor is Time.deltaTime * speed, not a growing value: at 60 fps and speed 1 it
            // is about 0.017, so the car is placed about 1.7% of the way from startMarker to
            // endMarker that frame.
            transform.position = Vector3.Lerp(startMarker.position, endMarker.position, Time.deltaTime * speed);

            
             Distance = Vector3.Distance(startMarker.position, endMarker.position);
           
            // Distance is measured between the two markers, not from the car; clearing isDistance
            // makes the tires switch back on only once per tap.
            if (Distance < 4 & isDistance)
            {
                lookatscript.tire1.enabled = true;
                lookatscript.tire2.enabled = true;
                
                isDistance = false;
            }
        }
        
	}
    /// <summary>
    /// isTapClick blocks further taps until checkPosScript sets it again on reaching a target;
    /// because i starts at -1, the first tap targets child 0.
    /// </summary>
    public void onTapClick() {
        if (isTapClick)
        {
            isTap = true;
            i++;
            endMarker = Targets.transform.GetChild(i).transform;
            isDistance = true;
            if (isSound)
            {
                carMovingSound.Play();
                carIdleSound.Stop();
                checkPosScript.isCheck = true;
            }
            isSound = false;
            isSkid = true;
            
            lookatscript.tire1.enabled = false;
            lookatscript.tire2.enabled = false;
            checkPosScript.isclick = true;
            isTapClick = false;
        }
    }
    public void NextTargetcall() {
        j++;
        NextTarget = Targets.transform.GetChild(j).transform;
        lookatscript.NextTarget = NextTarget;
    }
}
