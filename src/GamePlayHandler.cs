/*
 * Runs one gameplay session: it stages traffic, spawns environments, and answers the crash,
 * revive, restart, pause and level-complete buttons. Awake reads the saved level, caches scene
 * components and starts coroutines that switch traffic on one child at a time. A crash goes
 * through ShowGameFail, which banks the score and freezes enemies and splines. It then either
 * opens the revive dialog, whose ten-second countdown Update drains, or goes straight to the fail
 * dialog. Reviving resumes the splines and blinks the car, and RestartBtnClicked zeroes static
 * flags in several scripts and respawns the first environment. Progress lives in PlayerPrefs keys
 * such as Levels, Diamond, UserCash and BestScore.
 */
using UnityEngine;
using UnityEngine.UI;
using SWS;
using System.Collections;
using System;
using UnityEngine.Advertisements;


public class GamePlayHandler : MonoBehaviour
{
    public GameObject failDialouge;
    public Text LevelCurrent;
    public Text LevelNext;
    public Image ProgresssBar;
    /// <summary>
    /// Filled by LevelTWOTraffic and LevelTHREETraffic once their traffic is fully active, because
    /// FindObjectsOfType only returns active objects.
    /// </summary>
    splineMove[] MySplineMove;
    /// <summary>
    /// Found in Awake, then found again by the staging coroutines so that enemies in newly
    /// activated traffic are included.
    /// </summary>
    EnemyScript[] myEnemyScript;
    CarClass myCarClass;
    ParticleScript myParticleScript;
    TestLookAt mytestlookat;
    checkPosScript mycheckpos;
    DiamondScript[] myDiamondScripts;
    EdgeScoreScript[] myEdgeScore;
    public GameObject Loading;
    public Transform carsPos;
    public Transform CARS;
    public Text BestScoreText, CurrentScoreText;
    public GameObject PauseDialouge;
    public Text DiamondText, DiamondTextfailDialouge, TotalCashTextfailDialouge;
    public GameObject ReviveDialouge;
    public GameObject[] myCars;
    /// <summary>
    /// Renderer of the car chosen in OnEnable; MeshOFFandON toggles its GameObject to make the car
    /// blink.
    /// </summary>
    MeshRenderer currentCar;
    public Image watchFillBar;
    /// <summary>
    /// Shared revive-countdown flags: isWatchBar lets Update drain watchFillBar, and isBarFull lets
    /// an empty bar open the fail dialog once, until something sets it back to true.
    /// </summary>
    public static bool isWatchBar, isBarFull;
    public Text watchFillBarCount;
    public GameObject notEnoughDiamonds;
    public GameObject DiamondAnim;
    public GameObject TextAnim;
    public AudioSource YeahSound;
    public GameObject Firstcam;
    public GameObject Secondcam;
    /// <summary>
    /// 0 while Firstcam is active and 1 while Secondcam is active; CameraButtonClicked flips it.
    /// </summary>
    int cam;

    public GameObject HandAnim;

    public GameObject Level1Traffic;
    public GameObject Level2Traffic;
    public GameObject Level3Traffic;
    public GameObject[] ENV;
    public GameObject[] Level1POS;
    public GameObject[] Level2POS;
    public GameObject[] Level3POS;
    /// <summary>
    /// Each ChildCount is captured in Awake, and each Count is the next child index that its
    /// staging coroutine will activate.
    /// </summary>
    int Level1TrafficChildCount;
    int Level1TrafficCount;
    int Level2TrafficChildCount;
    int Level2TrafficCount;
    int Level3TrafficChildCount;
    int Level3TrafficCount;
    public GameObject tapToStart;
    public GameObject Level1ENV, Level2ENV, Level3ENV;
    /// <summary>
    /// 1 until level3spawn first instantiates Level3Traffic, then 2 so that later calls only
    /// reactivate it; Awake sets it back to 1.
    /// </summary>
    public static int level3index;
    public GameObject CompleteDialouge;

    private void Awake()
    {
        // The key defaults to 0, so on a first run the labels read 0 and 1.
        int Level = PlayerPrefs.GetInt("Levels", 0);
        ProgresssBar.fillAmount = 0;
        LevelCurrent.text = Level.ToString();
        Level++;
        LevelNext.text = Level.ToString();

        myCarClass = FindObjectOfType<CarClass>();
        myParticleScript = FindObjectOfType<ParticleScript>();
        mytestlookat = FindObjectOfType<TestLookAt>();
        myEnemyScript = FindObjectsOfType<EnemyScript>();
        mycheckpos = FindObjectOfType<checkPosScript>();
        myDiamondScripts = FindObjectsOfType<DiamondScript>();
        Level1TrafficCount = 0;
        Level2TrafficCount = 0;
        Level3TrafficCount = 0;
        level3index = 1;
        cam = 0;
        // Child counts are read here from the assigned traffic objects, before
        // TrafficInstantiateLevel2 below replaces Level2Traffic with a copy loaded from Resources.
        Level1TrafficChildCount = Level1Traffic.transform.childCount;
        Level2TrafficChildCount = Level2Traffic.transform.childCount;
        Level3TrafficChildCount = Level3Traffic.transform.childCount;
        level1spawn();
        StartCoroutine(LevelOneTraffic());
        TrafficInstantiateLevel2();
        StartCoroutine(LevelTWOTraffic());
    }

    public void TrafficInstantiateLevel2()
    {
        // The prefab is looked up by name in a Resources folder, so renaming or moving the asset
        // breaks this load.
        Level2Traffic = Instantiate(Resources.Load("Level2Traffic")) as GameObject;
    }

    public void TrafficInstantiateLevel3()
    {
        Level3Traffic = Instantiate(Resources.Load("Level3Traffic")) as GameObject;
    }

    /// <summary>
    /// Turns on one traffic child per frame-sized wait and restarts itself for the next one,
    /// spreading activation across frames, until every child is active.
    /// </summary>
    public IEnumerator LevelOneTraffic()
    {
        // So short a wait resumes no earlier than the next frame, so 40 children are switched on
        // over about 40 frames instead of all at once.
        yield return new WaitForSeconds(0.0001f);
        if(Level1TrafficCount < Level1TrafficChildCount)
        {
            Level1Traffic.transform.GetChild(Level1TrafficCount).gameObject.SetActive(true);
            Level1TrafficCount++;
            StartCoroutine(LevelOneTraffic());
        }
        else
        {
            // Runs only after the last child is active; unlike LevelTWOTraffic, this branch leaves
            // the traffic visible.
            tapToStart.SetActive(false);
            StopCoroutine(LevelOneTraffic());            
        }
    }

    public IEnumerator LevelTWOTraffic()
    {
        yield return new WaitForSeconds(0.0001f);
        if (Level2TrafficCount < Level2TrafficChildCount)
        {
            Level2Traffic.transform.GetChild(Level2TrafficCount).gameObject.SetActive(true);
            Level2TrafficCount++;
            StartCoroutine(LevelTWOTraffic());
        }
        else
        {
            // The rescan happens while level 2 traffic is fully active, so its enemies and splines
            // are caught before the object is hidden below.
            myEnemyScript = FindObjectsOfType<EnemyScript>();
            MySplineMove = FindObjectsOfType<splineMove>();
            // Stays hidden until level2spawn reactivates it.
            Level2Traffic.SetActive(false);
            StopCoroutine(LevelTWOTraffic());
        }
    }

    public IEnumerator LevelTHREETraffic()
    {
        yield return new WaitForSeconds(0.0001f);
        if (Level3TrafficCount < Level3TrafficChildCount)
        {
            Level3Traffic.transform.GetChild(Level3TrafficCount).gameObject.SetActive(true);
            Level3TrafficCount++;
            StartCoroutine(LevelTHREETraffic());
        }
        else
        {
            // Replaces both arrays with a scan that now also takes in the active level 3 traffic.
            myEnemyScript = FindObjectsOfType<EnemyScript>();
            MySplineMove = FindObjectsOfType<splineMove>();
            StopCoroutine(LevelTHREETraffic());
        }
    }


    public void CameraButtonClicked()
    {
        // Moving to Secondcam shortens shadows to 15 units and turns fog on; moving back restores
        // 60 units and no fog, so the global render settings follow the camera.
        if(cam == 0)
        {
            Secondcam.SetActive(true);
            Firstcam.SetActive(false);
            QualitySettings.shadowDistance = 15;
            RenderSettings.fog = true;
            cam = 1;
        }
        else if(cam == 1)
        {
            Secondcam.SetActive(false);
            Firstcam.SetActive(true);
            QualitySettings.shadowDistance = 60;
            RenderSettings.fog = false;
            cam = 0;
        }
        
    }
    void OnEnable()
    {
        // OnEnable runs again each time this component or its object is re-enabled, so the diamond
        // label and the car choice are refreshed then.
        DiamondText.text = " " + PlayerPrefs.GetInt("Diamond");
        ProgresssBar.fillAmount = 0;
        isWatchBar = false;
        isBarFull = true;

        // Every car is hidden first so that only the one at the saved SelectedBus index shows;
        // that index must be within myCars or the lookup throws.
        foreach (GameObject car in myCars)
        {
            car.SetActive(false);
        }
        int index = PlayerPrefs.GetInt("SelectedBus", 0);
        myCars[index].SetActive(true);
        currentCar = myCars[index].GetComponent<MeshRenderer>();
    }

    public void DiamondAnimCall()
    {
        DiamondAnim.SetActive(true);
        // Invoke finds the method by its name string, so renaming DiamondAnimOff silently stops
        // the animation from turning off after one second.
        Invoke("DiamondAnimOff", 1f);
    }

    void DiamondAnimOff()
    {
        DiamondAnim.SetActive(false);
    }

    public void TextAnimCall()
    {
        TextAnim.SetActive(true);
        YeahSound.Play();
        Invoke("TextAnimOff", 1f);
    }
    public void TextAnimOff()
    {
        TextAnim.SetActive(false);
    }

    void allENVOff()
    {
        RenderSettings.fog = false;
    }

    public void level1spawn()
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
        // picked. Instantiate adds a (Clone) suffix to the copy's name, and the checks below
        // depend on it.
        Level1ENV = Instantiate(ENV[UnityEngine.Random.Range(0, ENV.Length)]);
        // city, farm and snow map to slots 0, 1 and 2 of Level1POS; a prefab with any other name
        // keeps its own transform.
        if (Level1ENV.name == "city(Clone)")
        {
            Level1ENV.transform.position = Level1POS[0].transform.position;
            Level1ENV.transform.rotation = Level1POS[0].transform.rotation;
        }
        else if (Level1ENV.name == "farm(Clone)")
        {
            Level1ENV.transform.position = Level1POS[1].transform.position;
            Level1ENV.transform.rotation = Level1POS[1].transform.rotation;
        }
        else if (Level1ENV.name == "snow(Clone)")
        {
            Level1ENV.transform.position = Level1POS[2].transform.position;
            Level1ENV.transform.rotation = Level1POS[2].transform.rotation;
        }
        // Starting level 1 clears any level 2 and level 3 environments left from a previous run.
        Destroy(Level2ENV);
        Destroy(Level3ENV);

    }
    public void level2spawn()
    {
        Level2ENV = Instantiate(ENV[UnityEngine.Random.Range(0, ENV.Length)]);
        if (Level2ENV.name == "city(Clone)")
        {
            Level2ENV.transform.position = Level2POS[0].transform.position;
            Level2ENV.transform.rotation = Level2POS[0].transform.rotation;
        }
        else if (Level2ENV.name == "farm(Clone)")
        {
            Level2ENV.transform.position = Level2POS[1].transform.position;
            Level2ENV.transform.rotation = Level2POS[1].transform.rotation;
        }
        else if (Level2ENV.name == "snow(Clone)")
        {
            Level2ENV.transform.position = Level2POS[2].transform.position;
            Level2ENV.transform.rotation = Level2POS[2].transform.rotation;
        }
        // Brings back the level 2 traffic that LevelTWOTraffic hid after staging.
        Level2Traffic.SetActive(true);
    }
    public void level3spawn()
    {
        Level3ENV = Instantiate(ENV[UnityEngine.Random.Range(0, ENV.Length)]);
        if (Level3ENV.name == "city(Clone)")
        {
            Level3ENV.transform.position = Level3POS[0].transform.position;
            Level3ENV.transform.rotation = Level3POS[0].transform.rotation;
        }
        else if (Level3ENV.name == "farm(Clone)")
        {
            Level3ENV.transform.position = Level3POS[1].transform.position;
            Level3ENV.transform.rotation = Level3POS[1].transform.rotation;
        }
        else if (Level3ENV.name == "snow(Clone)")
        {
            Level3ENV.transform.position = Level3POS[2].transform.position;
            Level3ENV.transform.rotation = Level3POS[2].transform.rotation;
        }
        // The level 3 traffic is built and staged the first time; later entries show it again.
        if (level3index == 1)
        {
            level3index = 2;
            TrafficInstantiateLevel3();
            StartCoroutine(LevelTHREETraffic());
        }
        else
        {
            Level3Traffic.SetActive(true);
        }
    }


    public void ShowGameFail()
    {
        // Example: a score of 40 with 100 cash saved stores 140; the score is banked whether or
        // not it beats BestScore.
        int cscore = checkPosScript.CurrentScore;
        int ucash = PlayerPrefs.GetInt("UserCash");
        ucash = ucash + cscore;
        PlayerPrefs.SetInt("UserCash", ucash);
        int bestScore = PlayerPrefs.GetInt("BestScore", 0);
        if (cscore > bestScore)
        {

            BestScoreText.text = cscore.ToString();
            CurrentScoreText.text = cscore.ToString();
            PlayerPrefs.SetInt("BestScore", cscore);
            FindObjectOfType<MainMenuScript>().BestScoreText.text = cscore.ToString();
            // Only a new best score is posted to the leaderboard.
            GameManagerGPGS.Instance.PostToLeaderboard();
        }
        else
        {
            BestScoreText.text = PlayerPrefs.GetInt("BestScore").ToString();
            CurrentScoreText.text = cscore.ToString();
        }
        // Enemies are disabled and splines paused so that traffic stands still behind the revive
        // or fail dialog.
        foreach (EnemyScript Enemy in myEnemyScript)
        {
            Enemy.enabled = false;
        }
        foreach (splineMove spline in MySplineMove)
        {
            spline.Pause(0);
        }
        // With an ad ready, the revive dialog opens and Update begins draining the countdown;
        // otherwise the player goes straight to the fail dialog.
        if (Advertisement.IsReady())
        {
            isWatchBar = true;
            ReviveDialouge.SetActive(true);

        }
        else
        {
            callFailDialouge();
        }

    }
    void callFailDialouge()
    {
        ReviveDialouge.SetActive(false);
        failDialouge.SetActive(true);
        DiamondTextfailDialouge.text = " " + PlayerPrefs.GetInt("Diamond");
        TotalCashTextfailDialouge.text = " " + PlayerPrefs.GetInt("UserCash");
        // GameObject.Find only returns active objects, so the Fail, traffic and BGSound objects
        // must be active in the scene for these lookups to work.
        GameObject.Find("Fail").GetComponent<AudioSource>().Play();
        GameObject.Find("traffic").GetComponent<AudioSource>().Stop();
        GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();

    }

    private void Update()
    {
        if (isWatchBar)
        {
            // At 0.1 per second a full bar empties in ten seconds of scaled time, so timeScale 0
            // freezes it. The label halves the tenths: at 0.74 it shows round(3.7) = 4, and at 1
            // it shows 5.
            watchFillBar.fillAmount -= Time.deltaTime * 0.1f;
            watchFillBarCount.text = Mathf.RoundToInt((watchFillBar.fillAmount * 10) / 2).ToString();
        }
        // Image keeps fillAmount within 0 to 1, so draining stops exactly at 0 and this check can
        // match. Clearing isBarFull makes it fire once; restart, the revive paths, noThanksClicked
        // and OnEnable set it back to true.
        if (watchFillBar.fillAmount == 0 && isBarFull)
        {
            isWatchBar = false;
            callFailDialouge();
            isBarFull = false;
        }
    }

    public void RestartBtnClicked()
    {

        // Time is restored first because restart is reachable from the pause dialog, where
        // timeScale is 0.
        Time.timeScale = 1;
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // The target object is destroyed and its references cleared while CarClass is disabled;
        // CarClass is enabled again before TargetSpawn is called further down.
        Destroy(myCarClass.Targets);

        myCarClass.endMarker = null;
        myCarClass.NextTarget = null;

        myCarClass.enabled = false;

        mycheckpos.enabled = false;

        Level1Traffic.SetActive(false);

        // Statics in other scripts outlive a restart because they are not tied to scene objects,
        // so each is zeroed here by hand.
        EnvSpawnScript.no = 0;
        TrafficStartScript.index = 0;

        watchFillBar.fillAmount = 1;
        isBarFull = true;

        mytestlookat.tire1.enabled = false;
        mytestlookat.tire2.enabled = false;

        FindObjectOfType<MainMenuScript>().enabled = true;
        PauseDialouge.SetActive(false);
        CarClass.i = -1;
        CarClass.j = 0;
        CarClass.isSound = true;
        checkPosScript.CurrentScore = 0;
        mycheckpos.CurrentScoreText.text = "0";

        myParticleScript.crashFireParticle.Stop();
        myParticleScript.crashParticle.Stop();

        mytestlookat.enabled = false;
        myCarClass.enabled = true;

        CarClass.isTapClick = true;
        CarClass.isTap = false;

        myCarClass.TargetSpawn();

        mycheckpos.enabled = true;

        foreach (splineMove spline in MySplineMove)
        {
            spline.Resume();
        }
        foreach (EnemyScript Enemy in myEnemyScript)
        {
            Enemy.enabled = true;
        }
        foreach (DiamondScript diamond in myDiamondScripts)
        {
            diamond.gameObject.SetActive(true);
        }
        ReviveDialouge.SetActive(false);
        failDialouge.SetActive(false);
        myCarClass.carIdleSound.Stop();
        mytestlookat.enabled = true;

        // Rebuilds the level 1 environment with a fresh random pick; level1spawn also destroys any
        // level 2 and level 3 environments.
        Destroy(Level1ENV);
        level1spawn();

        FindObjectOfType<MainMenuScript>().GamePlayButtons.SetActive(false);
        FindObjectOfType<MainMenuScript>().MainMenuButtons.SetActive(true);
        CARS.transform.position = carsPos.transform.position;
        CARS.transform.rotation = carsPos.transform.rotation;
        GameObject.Find("traffic").GetComponent<AudioSource>().Play();
        GameObject.Find("BGSound").GetComponent<AudioSource>().Play();

        EdgeScoreScript.isScoring = true;
        Level1Traffic.SetActive(true);
        Level2Traffic.SetActive(false);
        Level3Traffic.SetActive(false);
        // Set to 2 rather than 1, so a later level3spawn reactivates the existing Level3Traffic
        // instead of instantiating another copy.
        level3index = 2;
        ProgresssBar.fillAmount = 0;
        CarClass.isProgressBar = true;
    }

    public void pauseButtonClicked()
    {
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        PauseDialouge.SetActive(true);
        // timeScale 0 also freezes the revive countdown in Update and every WaitForSeconds
        // coroutine until resume.
        Time.timeScale = 0;
    }

    public void resumeButtonClicked()
    {

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        Time.timeScale = 1;
        PauseDialouge.SetActive(false);
    }

    public void CompleteresumeButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        GameObject.Find("traffic").GetComponent<AudioSource>().Play();

        ProgresssBar.fillAmount = 0;
        // Example: a saved level of 4 is stored as 5, and the labels then show 5 and 6.
        int Level = PlayerPrefs.GetInt("Levels", 0);
        Level++;

        PlayerPrefs.SetInt("Levels", Level);
        LevelCurrent.text = Level.ToString();
        Level++;
        LevelNext.text = Level.ToString();

        CompleteDialouge.SetActive(false);
    }
    public void watchVideToReviveButtonClicked()
    {
        GameObject.Find("traffic").GetComponent<AudioSource>().Play();
        GameObject.Find("BGSound").GetComponent<AudioSource>().Play();

        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // When endMarker already equals NextTarget, CarClass.i is lowered by one, endMarker
        // becomes the Targets child at that index, and TestLookAt takes CarClass's NextTarget.
        if (myCarClass.endMarker == myCarClass.NextTarget)
        {
            CarClass.i = CarClass.i - 1;
            myCarClass.endMarker = myCarClass.Targets.transform.GetChild(CarClass.i).transform;
            mytestlookat.NextTarget = myCarClass.NextTarget;
        }
        CarClass.isProgressBar = true;

        // Without the refill, a bar left at 0 would make Update open the fail dialog on the next
        // frame, because isBarFull is set true here.
        watchFillBar.fillAmount = 1;
        isWatchBar = false;
        isBarFull = true;
        ReviveDialouge.SetActive(false);
        mycheckpos.enabled = true;

        // The car blinks for 2.8 seconds before near-miss scoring and then traffic come back,
        // giving the player a short grace period.
        StartCoroutine(MeshOFFandON());

        CarClass.isTapClick = true;
        myParticleScript.crashFireParticle.Stop();
        myParticleScript.crashParticle.Stop();
        foreach (splineMove spline in MySplineMove)
        {
            spline.Resume();
        }

    }

    public void give3DiamondToReviveButtonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        int d = PlayerPrefs.GetInt("Diamond");
        // The revive costs 10 diamonds: with 12 saved, 2 remain; with 9, the not-enough dialog
        // opens and nothing else changes.
        if (d >= 10)
        {
            if (myCarClass.endMarker == myCarClass.NextTarget)
            {
                CarClass.i = CarClass.i - 1;
                myCarClass.endMarker = myCarClass.Targets.transform.GetChild(CarClass.i).transform;
                mytestlookat.NextTarget = myCarClass.NextTarget;
            }
            d = d - 10;
            PlayerPrefs.SetInt("Diamond", d);
            failDialouge.SetActive(false);
            // Reuses the ad revive path, so play resumes the same way after paying with diamonds.
            watchVideToReviveButtonClicked();
            DiamondText.text = " " + PlayerPrefs.GetInt("Diamond");
        }
        else
        {
            notEnoughDiamonds.SetActive(true);
        }
    }

    public void notEnoughDiamondsOk()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        notEnoughDiamonds.SetActive(false);
        FindObjectOfType<MainMenuScript>().ShopeBox.SetActive(true);
    }

    public void noThanksClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // Stopping the drain keeps the bar from reaching 0, so Update will not open the fail
        // dialog a second time.
        isWatchBar = false;
        isBarFull = true;
        ReviveDialouge.SetActive(false);
        callFailDialouge();
    }

    public void HomebuttonClicked()
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();

        // CarClass and checkPosScript are disabled and Targets destroyed before the full reset,
        // which repeats these steps.
        myCarClass.enabled = false;
        mycheckpos.enabled = false;
        Destroy(myCarClass.Targets);

        RestartBtnClicked();
    }

    IEnumerator MeshOFFandON()
    {
        // Seven off-on pairs 0.2 s apart leave the car visible; scoring resumes 0.2 s after the
        // last toggle and enemies 0.2 s later, 3.2 s in total. WaitForSeconds uses scaled time, so
        // a pause stretches the sequence.
        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        currentCar.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        EdgeScoreScript.isScoring = true;

        yield return new WaitForSeconds(0.2f);
        foreach (EnemyScript e in myEnemyScript)
        {
            e.enabled = true;

        }

        StopCoroutine(MeshOFFandON());
    }

    void carMeshOff()
    {
    }
    void carMeshOn()
    {
    }

    public void VideoButtonClicked()
    {
        // Only the rewardedVideo placement is shown, and only when it is ready; otherwise the
        // press does nothing.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }


    private void HandleShowResult(ShowResult result)
    {
        // Only a finished ad revives the player; a skipped or failed ad leaves the revive dialog
        // open.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                watchVideToReviveButtonClicked();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
