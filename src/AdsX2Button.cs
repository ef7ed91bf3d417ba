/*
 * Runs a ten-minute (600-second) cooldown for an ad button and keeps the activation time in a JSON
 * file. The online time is fetched on a worker thread so the frame loop is not blocked. The thread
 * fills deltaSeconds and raises isServerTimeThreadIsDone. While isTimeTextUpdated is false, Update
 * notices the raised flag and calls UpdateAdsButtonsText on the main thread, which picks one of
 * three looks: ready, counting down or no connection. Every checkTime seconds Update builds a
 * fresh thread and SetButtonStatus starts it, so the countdown is refreshed from the server.
 */
using CodeStage.AntiCheat.Detectors;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class AdsX2Button : MonoBehaviour
{
    public static AdsX2Button Instance;

    [SerializeField] private GameObject coinImage;
    [SerializeField] private GameObject noInternetImage;
    [SerializeField] private Text timeLeftText;
    private int deltaSeconds;
    private Button button;
    private float checkTime;
    private float checkTimer;
    private string savePath;
    private string savePathFile;

    /// <summary>
    /// 0 means ready; any other value is the stored activation time in milliseconds.
    /// </summary>
    public static double lastTimeAdsActivated;

    private Thread serverTimeThread;
    /// <summary>
    /// Written by the worker thread and read each frame by Update. It is the handshake that tells
    /// the main thread the other results are ready.
    /// </summary>
    private volatile bool isServerTimeThreadIsDone;
    private bool isServerProblems;
    /// <summary>
    /// Limits UpdateAdsButtonsText to one run per finished fetch. The worker resets it to false
    /// when a new fetch begins.
    /// </summary>
    private bool isTimeTextUpdated;

    void Start()
    {
        Instance = this;
        
        serverTimeThread = new Thread(new ThreadStart(GetDeltaTimeInSeconds));

        checkTime = 10f;
        button = GetComponent<Button>();
        timeLeftText.gameObject.SetActive(false);

        savePath = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer
            ? Application.persistentDataPath
            : Application.dataPath;

        savePathFile = savePath + $"/timeX2.json";

        lastTimeAdsActivated = 0;
        
        // A missing file is created and left holding time 0: the online time is written first,
        // then ClearTimeFile overwrites it.
        if(!File.Exists(savePathFile))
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

        // isServerTimeThreadIsDone is still false here, so SetButtonStatus only sets the look, and
        // the Start call below launches the first fetch.
        SetButtonStatus();
        serverTimeThread.Start();
    }

    void Update()
    {
        if(isServerTimeThreadIsDone && !isTimeTextUpdated)
        {
            UpdateAdsButtonsText();
        }

        checkTimer += Time.unscaledDeltaTime;

        if (checkTimer >= checkTime && isServerTimeThreadIsDone)
        {
            // A .NET Thread can be started only once, so a new one is built before SetButtonStatus
            // starts it. With no cooldown running, no fetch is needed.
            if(lastTimeAdsActivated != 0)
            {
                serverTimeThread = new Thread(new ThreadStart(GetDeltaTimeInSeconds));
            }
                
            SetButtonStatus();
            checkTimer = 0;
        }
    }

    void SetButtonStatus()
    {
        if (lastTimeAdsActivated == 0)
        {
            ReadyForAdsRepresentation();
        }
        else
        {
            // While a refresh is pending, the button shows the no-connection look and stays
            // disabled until Update applies the fetch result.
            NoInternetConnectionRepresentation();
            if(isServerTimeThreadIsDone)
            {
                serverTimeThread.Start();
            }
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
            if (lastTimeAdsActivated == 0)
            {
                isTimeTextUpdated = true;
                ReadyForAdsRepresentation();
            }
            else
            {
                TimeLeftRepresentation();

                // E.g. deltaSeconds 250 leaves 350 s, giving minutes 5 and the label "5 MIN".
                // deltaSeconds 595 leaves 5 s, giving "5 SEC" and a one-second check interval.
                int minutes = Mathf.FloorToInt((600 - deltaSeconds)) / 60;
                int seconds = (600 - deltaSeconds) % 60;

                if (600 - deltaSeconds > 0)
                {
                    if (minutes > 0)
                    {
                        timeLeftText.text = minutes + " MIN";
                    }
                    else if (seconds <= 10)
                    {
                        checkTime = 1f;
                        timeLeftText.text = seconds + " SEC";
                    }
                    else
                    {
                        timeLeftText.text = seconds + " SEC";
                    }
                }
                else
                {
                    // The cooldown is over, so memory and file are cleared and later checks show
                    // the ready look.
                    lastTimeAdsActivated = 0;
                    checkTime = 10f;
                    ReadyForAdsRepresentation();
                    ClearTimeFile();
                }
                isTimeTextUpdated = true;
            }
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
    /// Runs on the worker thread and calls GetOnlineTime while the result equals the -1000 start
    /// value. A result of -1 is recorded as a server problem. Any other result gives deltaSeconds
    /// as whole seconds since activation.
    /// </summary>
    void GetDeltaTimeInSeconds()
    {
        isServerTimeThreadIsDone = false;
        isTimeTextUpdated = false;

        double currentTime = -1000;
        if (lastTimeAdsActivated != 0)
        {
            while(currentTime == -1000)
            {
                currentTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
                if(currentTime == -1)
                {
                    isServerProblems = true;
                    isServerTimeThreadIsDone = true;
                }
                else if(currentTime != -1000)
                {
                    isServerProblems = false;
                    deltaSeconds = (int)((currentTime - lastTimeAdsActivated) / 1000);
                    isServerTimeThreadIsDone = true;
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
        timeLeftText.gameObject.SetActive(false);
        coinImage.SetActive(false);
        noInternetImage.SetActive(true);
        button.enabled = false;
    }
    void ReadyForAdsRepresentation()
    {
        coinImage.SetActive(true);
        noInternetImage.SetActive(false);
        timeLeftText.gameObject.SetActive(false);
        button.enabled = true;
    }
    void TimeLeftRepresentation()
    {
        coinImage.SetActive(false);
        noInternetImage.SetActive(false);
        timeLeftText.gameObject.SetActive(true);
        button.enabled = false;
    }
}
