/*
 * Shows a loading panel and loads build scene 1 asynchronously, updating a fill bar and a
 * percentage label each frame until the scene activates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public GameObject loadingScreenobj;
    public Image slider;
    public Text counter;
    AsyncOperation async;
    public void loadingscreen()
    {
        loadingScreenobj.SetActive(true);
        StartCoroutine(Loading());
    }

    IEnumerator Loading()
    {
        async = SceneManager.LoadSceneAsync(1);
        async.allowSceneActivation = false;

        while (async.isDone == false)
        {
            slider.fillAmount = async.progress;
            counter.text = Mathf.RoundToInt((slider.fillAmount * 100)) + "%";
            // While activation is held back, progress stops at 0.9, so this check fills the bar
            // and lets the scene switch in.
            if (async.progress == 0.9f)
            {
                slider.fillAmount = 1f;
                async.allowSceneActivation = true;
            }
            yield return null;
        }

    }
}
