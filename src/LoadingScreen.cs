using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Scene loading is driven by two static fields, so any script can start a load without holding a
/// reference to this object.
/// </summary>
public class LoadingScreen : MonoBehaviour {


    public GameObject backGround;
    public GameObject progressBar;
    // used to change the text display as the progress bar fills up.
    private Image image_progressBar;
    public Text numberLoad_text;
    // this is the variable that allows you to load different scenes. 
    // It's set to anything from another script then loadingscreen takes over
    // and takes you to the required location.
    public static string levelToLoad = null;
    // this is the second part of the switch that makes the loadingscreen do its job.
    public static bool loading = false;
    private int progressLoad;
    float load_percent;

     void Awake()
    {
       
    }

    void Start()
    {
       
        backGround.SetActive(false);
        image_progressBar = progressBar.GetComponent<Image>();      
        image_progressBar.fillAmount = 0f;       // Initialize progressBar 
    }

    // as soon as loading is set to true
    // we cycle through this.
    void Update()
    {
        if (loading)
        {
            // The level name is passed in when the coroutine starts, so a later change to
            // levelToLoad does not affect a load already running.
            StartCoroutine(DisplayLoadingScreen(levelToLoad));
            // set it to false so we don't hit any loops
            loading = false;
        }
    }
    /// <summary>
    /// Loads the scene asynchronously, showing the percent complete in
    /// numberLoad_text and the progression of the load in the progress bar image.
    /// </summary>
    IEnumerator DisplayLoadingScreen(string level)
    {
       
        backGround.SetActive(true);
        AsyncOperation async = Application.LoadLevelAsync(level);
        // Once isDone is true the old scene, and this object with it, are replaced, so nothing
        // runs after the loop.
        while (!async.isDone)
        {
            // async.progress usually stops near 0.9 until activation, so the label may never reach
            // 100 %.
            progressLoad = (int)(async.progress * 100);
            numberLoad_text.text = progressLoad.ToString() + " %";
            load_percent = async.progress;
            image_progressBar.fillAmount = load_percent;
            yield return null; // Important this allows the loader to stay in this loop.
        }
    }

}
