/*
 * Drives a daily ad button with a 24-hour cooldown. The last activation moment is an online time
 * in milliseconds, kept in a JSON file, and the button stays locked until 86400 seconds have
 * passed since then. Start loads that time. Update re-checks the state every checkTime seconds,
 * and UpdateAdsButtonsText turns the remaining time into a label, shortening the check interval as
 * the end nears. A stored time of 0 means no cooldown is running.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.Detectors;

public class AdsDailyButton : MonoBehaviour
{
    public static AdsDailyButton Instance;
    [SerializeField] private GameObject noInternetImage;
    [SerializeField] private Text timeLeftText;
    private Button button;
    private float checkTime;
    private float checkTimer;
    private string savePath;
    private string savePathFile;

    /// <summary>
    /// Shared by all instances. 0 is the ready value, and any other value is an activation time
    /// taken from TimeCheatingDetector.GetOnlineTime.
    /// </summary>
    public static double lastTimeAdsActivated;

    void Start()
    {
        Instance = this;
        checkTime = 10f;
        button = GetComponent<Button>();
        timeLeftText.text = "ADS";

        // Mobile builds write to the persistent data folder; other platforms use the data folder.
        savePath = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
            ? Application.persistentDataPath
            : Application.dataPath;

        savePathFile = savePath + $"/timeDaily.json";

        lastTimeAdsActivated = 0;

        // A new file ends up holding time 0, because SaveTimeToFile writes the online time and
        // ClearTimeFile then overwrites it with 0.
        if (!File.Exists(savePathFile))
        {
            File.Create(savePathFile).Close();
            SaveTimeToFile();
            ClearTimeFile();
        }
        else
        {
            var json = File.ReadAllText(savePathFile);
            AdsTime adsTime = JsonUtility.FromJson<AdsTime>(json);
            lastTimeAdsActivated = adsTime.time;
        }

        SetButtonStatus();

        if (lastTimeAdsActivated != 0)
        {
            UpdateAdsButtonsText();
        }
    }

    private void Update()
    {
        // Unscaled time keeps the checks running while Time.timeScale is 0.
        checkTimer += Time.unscaledDeltaTime;

        if (checkTimer >= checkTime)
        {
            SetButtonStatus();
            checkTimer = 0;
        }
    }

    private void SetButtonStatus()
    {
        if (UtilityManager.Instance.IsInternetConnected())
        {
            if (lastTimeAdsActivated == 0)
            {

                    timeLeftText.gameObject.SetActive(true);
                noInternetImage.SetActive(false);

                button.enabled = true;
            }
            else
            {
                // This branch does not enable the button. UpdateAdsButtonsText disables it, or
                // once the time is over it resets to 0 and calls back into this method, which then
                // takes the ready branch.
                timeLeftText.gameObject.SetActive(true);
                UpdateAdsButtonsText();
                noInternetImage.SetActive(false);
            }
        }
        else
        {
            noInternetImage.SetActive(true);
            timeLeftText.gameObject.SetActive(false);

            button.enabled = false;
        }
    }
    public void UpdateAdsButtonsText()
    {
        int deltaTime = GetDeltaAdsTimeInSeconds();

        // Minutes are the total remaining minutes, not the rest after hours, and they are shown
        // only when hours is 0. E.g. deltaTime 84000 leaves 2400 s, so hours is 0, minutes is 40,
        // the label reads "40 MIN" and the next check comes in 10 s.
        int hours = Mathf.FloorToInt((86400 - deltaTime)) / 3600;
        int minutes = Mathf.FloorToInt((86400 - deltaTime)) / 60;
        int seconds = (86400 - deltaTime) % 60;

        if (86400 - deltaTime > 0)
        {
            if (hours > 0)
            { 
                checkTime = 60;
                timeLeftText.text = hours + " H";
            }
            else if (minutes > 0)
            {
                checkTime = 10;
                timeLeftText.text = minutes + " MIN";
            }
            else if (seconds <= 10)
            {
                checkTime = 1f;
                timeLeftText.text = seconds + " SEC";
            }
            else
            {
                // Between 11 and 59 seconds left, the label changes but checkTime keeps its
                // previous value.
                timeLeftText.text = seconds + " SEC";
            }
            button.enabled = false;
        }
        else
        {
            // The cooldown is over, so the memory and the file are reset and the button becomes
            // available again.
            lastTimeAdsActivated = 0;
            checkTime = 10f;
            timeLeftText.text = "ADS";
            SetButtonStatus();
            ClearTimeFile();
        }
    }
    public void SaveTimeToFile()
    {
        double time = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
        lastTimeAdsActivated = time;
        var json = JsonUtility.ToJson(new AdsTime() { time = lastTimeAdsActivated });
        File.WriteAllText(savePathFile, json);
    }

    public void ClearTimeFile()
    {
        lastTimeAdsActivated = 0;

        var json = JsonUtility.ToJson(new AdsTime() { time = 0 });
        File.WriteAllText(savePathFile, json);
    }

    /// <summary>
    /// Returns whole seconds since activation and asks the online time source on each call. Returns
    /// 0 when no cooldown is running, which UpdateAdsButtonsText would read as a full 24 hours
    /// left.
    /// </summary>
    public int GetDeltaAdsTimeInSeconds()
    {
        if (lastTimeAdsActivated != 0)
        {
            double currentTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
            return (int)((currentTime - lastTimeAdsActivated) / 1000);
        }
        else
        {
            return 0;
        }
    }
}
