/*
 * Loads scenes asynchronously behind a loading screen and decides on each load whether to pause it
 * for an ad. Every load bumps HedgehogsCounter in PlayerPrefs through a 1 to 7 cycle. On count 4
 * the hedgehogs panel is shown, and on counts 1 and 7 a non-rewarded ad is requested. In those
 * cases scene activation is held until closeHedgehogsStub or ContinueLoading releases it. When
 * AdsStatus equals a fixed stored string, no ad or panel is shown. Music is stopped for level
 * loads and restarted when the target isn't the level scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{

 public static LevelLoader Instance;

   [SerializeField]
   private GameObject loadingStub;

   [SerializeField]
   private GameObject hedgehogsStub;
   [SerializeField]
   private GameObject hedgehogsStubCloseButton;

   private AsyncOperation async;

   /// <summary>
   /// Set to true only by the numeric LoadLevel, which targets Main; every music restart in this
   /// class is skipped while it is true.
   /// </summary>
   private bool isNextSceneMain;

    private void Awake()
    {
        Instance = this;
        loadingStub.SetActive(false);
    }

    /// <summary>
    /// Stores the zero-based index under LevelNumber before loading the Main scene.
    /// </summary>
    public void LoadLevel(int levelNumber)
    {
 
        MainMusicTheme.Instance.StopMusic();
        // The counter is bumped before LoadNewScene reads it. On the first load after a fresh
        // install, the missing key reads 0 and becomes 1.
        UpdateHedgehogsCounter();
        PlayerPrefs.SetInt("LevelNumber", levelNumber);
        loadingStub.SetActive(true);
        async = SceneManager.LoadSceneAsync("Main");
        isNextSceneMain = true;
        StartCoroutine(LoadNewScene());
    }

    /// <summary>
    /// Loads any scene by name without changing LevelNumber or stopping the music.
    /// </summary>
    public void LoadLevel(string sceneName)
    {
        UpdateHedgehogsCounter();
        loadingStub.SetActive(true);
        async = SceneManager.LoadSceneAsync(sceneName);
        StartCoroutine(LoadNewScene());


    }

    /// <summary>
    /// Reads the counter value just set by UpdateHedgehogsCounter. With allowSceneActivation false,
    /// Unity loads up to 90% but doesn't swap scenes. The loading screen then stays up until a
    /// close or continue call sets the flag back to true.
    /// </summary>
    IEnumerator LoadNewScene()
    {
        if (PlayerPrefs.GetInt("HedgehogsCounter") == 4)
        {
            if (PlayerPrefs.GetString("AdsStatus") != "18011986")
            {
                loadingStub.SetActive(true);
                hedgehogsStub.SetActive(true);
                hedgehogsStubCloseButton.SetActive(true);
                async.allowSceneActivation = false;
            }
            else if (!isNextSceneMain)
            {
                MainMusicTheme.Instance.PlayMusic();
            }
        }
        else if (PlayerPrefs.GetInt("HedgehogsCounter") == 1)
        {
            if (PlayerPrefs.GetString("AdsStatus") != "18011986")
            {
                async.allowSceneActivation = false;
                // Activation stays held until ContinueLoading is called.
                UnityNonRewardableAdsManager.Instance.ShowNonRewardableAds();
            }
            else if (!isNextSceneMain)
            {
                MainMusicTheme.Instance.PlayMusic();
            }
        }
        else if(PlayerPrefs.GetInt("HedgehogsCounter") == 7)
        {
            if (PlayerPrefs.GetString("AdsStatus") != "18011986")
            {
                async.allowSceneActivation = false;
                UnityNonRewardableAdsManager.Instance.ShowNonRewardableAds();
            }
            else if (!isNextSceneMain)
            {
                MainMusicTheme.Instance.PlayMusic();
            }
        } else {
            if (!isNextSceneMain)
            {
                MainMusicTheme.Instance.PlayMusic();
            }
          // Only this branch waits for the load to finish; the other branches end after one pass,
          // which doesn't stop the load itself.
          while (!async.isDone)
        {
            yield return null;
        }
        }

    }

    /// <summary>
    /// Releases the held scene and hides the panel and its close button.
    /// </summary>
    public void closeHedgehogsStub()
    {
        async.allowSceneActivation = true;
        hedgehogsStub.SetActive(false);
        hedgehogsStubCloseButton.SetActive(false);
        if (!isNextSceneMain)
        {
            MainMusicTheme.Instance.PlayMusic();
        }
    }

    /// <summary>
    /// Releases a load held for an ad. Like closeHedgehogsStub, it acts on the async operation from
    /// the latest LoadLevel call, so a load must already be under way.
    /// </summary>
    public void ContinueLoading()
    {
         async.allowSceneActivation = true;
        if (!isNextSceneMain)
        {
           MainMusicTheme.Instance.PlayMusic();
         }
      
    }

    private void UpdateHedgehogsCounter()
    {
        // Counts 1 to 7 and wraps: after 7 the value 8 is reset to 1, so the ad checks repeat
        // every seven loads.
        PlayerPrefs.SetInt("HedgehogsCounter", PlayerPrefs.GetInt("HedgehogsCounter") + 1); 
        if(PlayerPrefs.GetInt("HedgehogsCounter") > 7)
        {
            PlayerPrefs.SetInt("HedgehogsCounter", 1);
        }
    }

}
