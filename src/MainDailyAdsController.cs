/*
 * Controls the daily bonus box. Once per 24 hours of online time the player can open a box for
 * gold, and the reward grows with each claim until the streak resets after more than 48 hours.
 * Start loads the last claim time from a JSON file and starts a worker thread that fetches the
 * online time. Update waits for that thread, then UpdateAdsButtonsText shows the no-connection
 * message, shows the ready box or hides the panel. DestroyBox awards the bonus and saves the claim
 * time.
 */
using CodeStage.AntiCheat.Detectors;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class MainDailyAdsController : MonoBehaviour
{
    public static MainDailyAdsController Instance;

    [SerializeField] private GameObject dailyBonusPanel;
    [SerializeField] private GameObject boxButton;
    [SerializeField] private GameObject exploison;
    [SerializeField] Text dailyBonusText;
    [SerializeField] private GameObject totalMoneyRepresentation;
    [SerializeField] private GameObject moneyGainedRepresentation;
    [SerializeField] Text moneyGainedText;
    [SerializeField] private GameObject adsX2Button;

    /// <summary>
    /// Set by the worker when the file was new, so the first visit offers the box at once.
    /// </summary>
    private bool isFirstLoad;
    private int deltaSeconds;
    /// <summary>
    /// Online time in milliseconds written by the worker thread; it is copied into
    /// lastTimeAdsActivated when a claim becomes possible.
    /// </summary>
    private double currentTime;
    private int currentBonus;
    private string savePath;
    private string savePathFile;

    /// <summary>
    /// 1 marks a freshly created file, 0 skips the fetch, and any other value is the last claim
    /// time.
    /// </summary>
    public static double lastTimeAdsActivated;
    private Thread serverTimeThread;
    private volatile bool isServerTimeThreadIsDone;
    private bool isServerProblems;
    private bool isTimeTextUpdated;

    void Start()
    {

        Instance = this;

        serverTimeThread = new Thread(new ThreadStart(GetDeltaTimeInSeconds));
        dailyBonusPanel.SetActive(false);
        boxButton.SetActive(true);
        exploison.SetActive(false);
        dailyBonusText.enabled = true;
        totalMoneyRepresentation.SetActive(false);
        moneyGainedRepresentation.SetActive(false);
        adsX2Button.SetActive(false);

        savePath = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
            ? Application.persistentDataPath
            : Application.dataPath;

        savePathFile = savePath + $"/dailyTimeX2.json";

        print("SAVE ON START = " + savePathFile);

        // A new file stores the marker value 1, which GetDeltaTimeInSeconds replaces with the
        // current online time.
        if (!File.Exists(savePathFile))
        {
            lastTimeAdsActivated = 1;
            File.Create(savePathFile).Close();
            SaveTimeToFile();
        }
        else
        {
            var json = File.ReadAllText(savePathFile);
            AdsTime adsTime = JsonUtility.FromJson<AdsTime>(json);
            lastTimeAdsActivated = adsTime.time;
        }

        // The no-connection message shows until the fetch finishes and Update picks the real
        // state.
        NoInternetConnectionRepresentation();
        serverTimeThread.Start();
    }

    void Update()
    {
        if (isServerTimeThreadIsDone && !isTimeTextUpdated)
        {
            UpdateAdsButtonsText();
        }
    }

    public void UpdateAdsButtonsText()
    {
        if (isServerProblems)
        {
            isTimeTextUpdated = true;
            NoInternetConnectionRepresentation();
            isServerProblems = false;
        }
        else
        {
            if (isFirstLoad)
            {
                ReadyForAdsRepresentation();
                isFirstLoad = false;
                isTimeTextUpdated = true;
                print("UPDATE FIRST LOAD");
            }
            else
            {
                // Worked cases: deltaSeconds 3600 leaves 82800, so the panel hides. deltaSeconds
                // 100000 gives -13600, between 24 and 48 hours, so the streak continues.
                // deltaSeconds 180000 gives -93600, below -86400, so DailyBonusCounter is reset to
                // 0.
                if (86400 - deltaSeconds > 0)
                {
                    print("Total delta = " + (86400 - deltaSeconds));
                    // A stored time of 0 skips the fetch and leaves deltaSeconds at 0, so this
                    // branch also runs and hides the panel.
                    TimeLeftRepresentation();
                    print("NO 24H");
                }
                else if (86400 - deltaSeconds < -86400)
                {
                    print("More than 48H");
                    PlayerPrefs.SetInt("DailyBonusCounter", 0);
                    ReadyForAdsRepresentation();
                    // The new claim time is kept only in memory here; DestroyBox writes it to the
                    // file.
                    lastTimeAdsActivated = currentTime;
                }
                else
                {
                    print("EXACT 24H");
                    lastTimeAdsActivated = currentTime;
                    ReadyForAdsRepresentation();
                }

                isTimeTextUpdated = true;

            }
        }
    }

    /// <summary>
    /// Advances the streak in PlayerPrefs key DailyBonusCounter along 0, 250, 450, 650, 850 and
    /// 1050, where it then stays; the key holds the bonus amount itself. A missing key reads as 0,
    /// so the first claim gives 250. A stored value outside this list matches no case and leaves
    /// currentBonus and the label unchanged.
    /// </summary>
    void SetCurrentBonus()
    {
        print("CURRENT BONUS");
        switch (PlayerPrefs.GetInt("DailyBonusCounter"))
        {
            case 0:
                PlayerPrefs.SetInt("DailyBonusCounter", 250);
                moneyGainedText.text = " 250";
                currentBonus = 250;
                break;
            case 250:
                PlayerPrefs.SetInt("DailyBonusCounter", 450);
                moneyGainedText.text = " 450";
                currentBonus = 450;
                break;
            case 450:
                PlayerPrefs.SetInt("DailyBonusCounter", 650);
                moneyGainedText.text = " 650";
                currentBonus = 650;
                break;
            case 650:
                PlayerPrefs.SetInt("DailyBonusCounter", 850);
                moneyGainedText.text = " 850";
                currentBonus = 850;
                break;
            case 850:
                PlayerPrefs.SetInt("DailyBonusCounter", 1050);
                moneyGainedText.text = " 1050";
                currentBonus = 1050;
                break;
            case 1050:
                moneyGainedText.text = " 1050";
                currentBonus = 1050;
                break;
        }

        print(PlayerPrefs.GetInt("DailyBonusCounter"));
    }

    public int GetCurrentBonus()
    {
        return currentBonus;
    }

    public void HideAdsButton()
    {
        adsX2Button.SetActive(false);
    }

    /// <summary>
    /// Runs on the worker thread and retries GetOnlineTime while the result equals the -1000 start
    /// value; a result of -1 flags a server problem. A marker value of 1 is replaced by the current
    /// time and marks a first load. Otherwise deltaSeconds becomes whole seconds since the last
    /// claim.
    /// </summary>
    void GetDeltaTimeInSeconds()
    {
        isServerTimeThreadIsDone = false;
        isTimeTextUpdated = false;

        currentTime = -1000;
        if (lastTimeAdsActivated != 0)
        {
            while(currentTime == -1000)
            {
                currentTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
                if (currentTime == -1)
                {
                    isServerProblems = true;
                    isServerTimeThreadIsDone = true;
                }
                else if(currentTime != -1000)
                {
                    isServerProblems = false;
                    if (lastTimeAdsActivated == 1)
                    {
                        // The done flag is set last: Update reads these fields without locking.
                        lastTimeAdsActivated = currentTime;
                        isFirstLoad = true;
                        isServerTimeThreadIsDone = true;
                        print("First LOAD");
                    }
                    else
                    {
                        deltaSeconds = (int)((currentTime - lastTimeAdsActivated) / 1000);
                        print("DeltaSeconds " + deltaSeconds);

                        isServerTimeThreadIsDone = true;
                    }
                }
            }
        }
        else
        {
            isServerTimeThreadIsDone = true;
        }
    }

    void NoInternetConnectionRepresentation()
    {
        dailyBonusPanel.SetActive(true);
        boxButton.SetActive(false);
        dailyBonusText.text = "SORRY, NO SERVER CONNECTION";
        dailyBonusText.GetComponent<MainScreenTranslator>().Translate();
    }
    void ReadyForAdsRepresentation()
    {
        dailyBonusPanel.SetActive(true);
        boxButton.SetActive(true);
        dailyBonusText.text = string.Empty;
    }
    void TimeLeftRepresentation()
    {
        dailyBonusPanel.SetActive(false);
    }

    /// <summary>
    /// SetCurrentBonus must run first so that currentBonus holds this claim's amount before it is
    /// added to gold. The file then receives lastTimeAdsActivated, the claim time set by
    /// UpdateAdsButtonsText. The explosion object is destroyed after one second.
    /// </summary>
    public void DestroyBox()
    {
        SetCurrentBonus();
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.buySound);
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.exploisonSound);
        exploison.SetActive(true);
        boxButton.SetActive(false);
        dailyBonusText.enabled = false;
        totalMoneyRepresentation.SetActive(true);
        moneyGainedRepresentation.SetActive(true);
        adsX2Button.SetActive(true);
        MoneyAndMainFenceManager.gold += currentBonus;
        MoneyAndMainFenceManager.Instance.SaveToFile();
        SaveTimeToFile();
        Destroy(exploison, 1.0f);
    }

    /// <summary>
    /// Destroys the whole controller object, so no further state checks run on it.
    /// </summary>
    public void ClosePanel()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
        Destroy(gameObject);
    }

    /// <summary>
    /// Writes the in-memory time as it is, without asking the server, unlike the button classes.
    /// </summary>
    public void SaveTimeToFile()
    {
        var json = JsonUtility.ToJson(new AdsTime() { time = lastTimeAdsActivated });
        File.WriteAllText(savePathFile, json);
    }

    public void ClearTimeFile()
    {
        lastTimeAdsActivated = 0;
        var json = JsonUtility.ToJson(new AdsTime() { time = 0 });
        File.WriteAllText(savePathFile, json);
    }
}

/// <summary>
/// JSON shape shared by all three time files; JsonUtility serializes the public time field.
/// </summary>
[System.Serializable]
public class AdsTime
{
    public double time;
}
