/*
 * Loads the next scene on startup: on WebGL this is always build index 1, and elsewhere it is the
 * index stored under "sceneToLoad", which defaults to 1. LoadSceneAsync is a coroutine alternative
 * that holds scene activation until loading reaches 90%.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Loading : MonoBehaviour
{
    private int sceneNum;
    public Animator CrossFadeAnimator;
    public Animator finnAnimator;

    void Start()
    {
        if(Application.platform == RuntimePlatform.WebGLPlayer){
            SceneManager.LoadScene(1);
        }else{
            sceneNum = PlayerPrefs.GetInt("sceneToLoad", 1);
            SceneManager.LoadScene(sceneNum);
        }
    }
    IEnumerator LoadSceneAsync()
    {
        sceneNum = PlayerPrefs.GetInt("sceneToLoad", 1);
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneNum);

        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone)
        {
            Debug.Log("Loading progress: " + (asyncOperation.progress * 100) + "%");

            // Progress stops at 0.9 while allowSceneActivation is false, so reaching that value
            // means loading has finished.
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }

            yield return null;
        }
        OnSceneLoaded();
    }
    void OnSceneLoaded()
    {
        Debug.Log("Scene loaded!");
        return;
    }
}
