/*
 * Plays a non-rewarded video during level loading and then resumes loading, or resumes at once if
 * no video is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityNonRewardableAdsManager : MonoBehaviour
{
    public static UnityNonRewardableAdsManager Instance;

    private void Awake()
    {
        Instance = this;
    }
    public void ShowNonRewardableAds()
    {
        if (Advertisement.IsReady("video"))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);

        }
        else
        {
            LevelLoader.Instance.ContinueLoading();
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Each of the three outcomes resumes loading, so a failed or skipped video doesn't halt
        // the level load.
        switch (result)
        {
            case ShowResult.Failed:
                LevelLoader.Instance.ContinueLoading();
                break;

            case ShowResult.Skipped:
                LevelLoader.Instance.ContinueLoading();
                break;

            case ShowResult.Finished:
                LevelLoader.Instance.ContinueLoading();
                break;
        }
    }
}
