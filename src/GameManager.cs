/*
 * Runs one level. It reads the level index from PlayerPrefs and builds per-level tables of kill
 * goals and flying-bonus intervals. It waits for the help window to close, then shows a starting
 * text for two seconds before play begins. During play, Update spawns one of two carrier prefabs
 * on a timer and processes kills reported through AddKilledZombie, awarding super-kill gold and
 * dropping kill bonuses. ChangeGameState sets the time scale, panels and saves for pause, win and
 * lose.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    [SerializeField] private GameObject killBonusPrefab;
    [SerializeField] private GameObject sineCarrierPrefab;
    [SerializeField] private GameObject randomCarrierPrefab;
    public GameObject loadingStub;
    /// <summary>
    /// Both tables are indexed by level, so level must stay between 0 and 79.
    /// </summary>
    private int[] deltaKillNumbers = new int[80];
    private float[] flyBonusSpawnTime = new float[80];
    public static int level;
    public static int goldOnLevelStart;
    private int zombiesKilled;
    private int zombiesKilledpreviousStep;
    /// <summary>
    /// Set by AddKilledZombie and consumed once per Update, so several kills in one frame are
    /// handled together.
    /// </summary>
    private bool isZombieKilled;
    private bool isZombieKilledThisRound;
    private int goldCurrent;
    private Vector3 lastKilledZombiePosition;
    private int lastKilledZombieOrderInLayer;
    /// <summary>
    /// Kill count at the start of the current kill-bonus run; 0 means a new run starts with the
    /// next processed kill.
    /// </summary>
    private int startKillNumber;
    private float flySpawnTimer;
    private float appearTimer;
    private float appearTime = 2;

    public bool isHelpWindowHided = false;

    public GameState state;

    void Awake()
    {
        Instance = this;
        Time.timeScale = 1;
        level = PlayerPrefs.GetInt("LevelNumber");

        int killGoal = 9;
        deltaKillNumbers[0] = killGoal;

        float time = 9;
        flyBonusSpawnTime[0] = time;

        // Both tables stay flat for five levels and rise by 3 at each multiple of 5. Levels 0 to 4
        // need 9 kills and spawn every 9 seconds, levels 5 to 9 need 12 kills and 12 seconds, and
        // levels 75 to 79 reach 54.
        for (int i = 1; i < deltaKillNumbers.Length; i++)
        {
            if (i % 5 == 0)
            {
                killGoal = killGoal + 3;
                deltaKillNumbers[i] = killGoal;

                time = time + 3f;
                flyBonusSpawnTime[i] = time;
            }
            else
            {
                deltaKillNumbers[i] = killGoal;

                flyBonusSpawnTime[i] = time;
            }
        }
    }

    void Start()
    {
        goldCurrent = MoneyAndMainFenceManager.gold;
        goldOnLevelStart = MoneyAndMainFenceManager.gold;
        appearTimer = 0;
        state = GameState.OnStart;
    }

    void Update()
    {
        if (state == GameState.OnStart)
        {
            CheckOnStartTime();
        }
        else
        {
            flySpawnTimer += Time.deltaTime;

            // The timer uses scaled time, so it stops while paused. Random.Range with ints
            // excludes the upper bound, so type is 0 or 1.
            if (flySpawnTimer >= flyBonusSpawnTime[level])
            {
                int type = Random.Range(0, 2);

                if (type == 0)
                {
                    Instantiate(sineCarrierPrefab);

                }
                else
                {
                    Instantiate(randomCarrierPrefab);
                }

                flySpawnTimer = 0;
            }

            if (isZombieKilled)
            {
                // More than one kill since the last processed step earns 1.5 times the gold gained
                // since then, rounded up: if gold rose by 20, the bonus is 30. goldCurrent is
                // refreshed after the bonus, so it is not counted again.
                if (zombiesKilled - zombiesKilledpreviousStep > 1)
                {
                    int superKillMoney = Mathf.CeilToInt((MoneyAndMainFenceManager.gold - goldCurrent) * 1.5f);
                    MoneyAndMainFenceManager.gold = MoneyAndMainFenceManager.gold + superKillMoney;
                    UtilityManager.Instance.InstantiateSuperKillText(lastKilledZombiePosition);
                }
                // On level 0 the goal is 9: if kill 1 starts the run, the bonus drops when the
                // count reaches 10, and the run restarts with the next processed kill.
                if (startKillNumber == 0)
                {
                    startKillNumber = zombiesKilled;
                }

                if (zombiesKilled - startKillNumber >= deltaKillNumbers[level])
                {
                    GameObject killbonus = Instantiate(killBonusPrefab);
                    killbonus.GetComponent<KillBonus>().SetPosition(lastKilledZombiePosition);
                    startKillNumber = 0;
                }

                zombiesKilledpreviousStep = zombiesKilled;
                goldCurrent = MoneyAndMainFenceManager.gold;

                isZombieKilled = false;
                isZombieKilledThisRound = true;
            }
        }
    }

    /// <summary>
    /// Plays at most one death sound per frame, however many zombies died in it.
    /// </summary>
    private void LateUpdate()
    {
        if (isZombieKilledThisRound)
        {
            SoundManager.Instance.PlayZombieDeathSound();
            isZombieKilledThisRound = false;
        }
    }

    public void ChangeGameState(GameState gameState)
    {
        switch (gameState)
        {
            // Resuming restores normal time and hides the pause panel.
            case GameState.InAction:
                Time.timeScale = 1;
                GameUIManager.Instance.HidePanel(GameState.Pause);

                state = GameState.InAction;

                break;
            case GameState.Pause:
                // Pausing freezes scaled time and saves without gained money.
                Time.timeScale = 0;
                GameUIManager.Instance.ShowPanel(GameState.Pause);
                UtilityManager.Instance.SaveInformationWithoutGainedMoney();
                StartingText.Instance.HideText();

                state = GameState.Pause;

                break;
            case GameState.Win:
                Time.timeScale = 0;
                GameUIManager.Instance.ShowPanel(GameState.Win);
                // The next level is unlocked only when the current level is the highest opened
                // one, so replaying an earlier level leaves the unlock unchanged.
                if (PlayerPrefs.GetInt("LevelNumber") == PlayerPrefs.GetInt("OpenedLevel"))
                {
                    PlayerPrefs.SetInt("OpenedLevel", level + 1);
                }
                // A win saves everything, including gold gained in the level.
                UtilityManager.Instance.SaveAllInformationToFiles();

                state = GameState.Win;
                break;
            case GameState.Lose:
                Time.timeScale = 0;
                GameUIManager.Instance.ShowPanel(GameState.Lose);
                UtilityManager.Instance.SaveInformationWithoutGainedMoney();
                state = GameState.Lose;
                break;
        }
    }

    public void AddKilledZombie(Vector3 lastKilledZombiePosition)
    {
        this.lastKilledZombiePosition = lastKilledZombiePosition;
        zombiesKilled = zombiesKilled + 1;
        isZombieKilled = true;
    }

    /// <summary>
    /// Nothing happens until the help window is marked hidden. Then the starting text is shown
    /// once, and after appearTime (2 seconds of scaled time) play starts.
    /// </summary>
    private void CheckOnStartTime()
    {

        if(isHelpWindowHided == true)
        {
            if (StartingText.Instance.IsActive() == false)
            {
                StartingText.Instance.ShowText(level);
            }

            appearTimer += Time.deltaTime;

            if (appearTimer >= appearTime)
            {
                ChangeGameState(GameState.InAction);
                StartingText.Instance.HideText();
            }

        }
    }

    /// <summary>
    /// Unity calls this both on pause and on resume. Any state other than Win or Lose switches to
    /// Pause for either value, including a level still in its OnStart phase.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        if (state != GameState.Win && state != GameState.Lose)
        {
            ChangeGameState(GameState.Pause);
        }
    }

    private void OnApplicationQuit()
    {
        // Win already saved everything and Lose saved without gained money, so only other states
        // save here.
        if (state != GameState.Win && state != GameState.Lose)
        {
            UtilityManager.Instance.SaveInformationWithoutGainedMoney();
        }
    }
}
