/*
 * Shows a level's help panel when the game starts, unless the player has opted out for that level.
 * Start reads the zero-based level from PlayerPrefs. For levels 0, 15, 20, 25, 40 and 50 it
 * creates the matching panel under placeForPanel, and for all other levels it closes at once. The
 * opt-out is stored per level under the key "InGameHelp" plus the level number, where 1 means
 * hide. CloseWindow tells GameManager the help window is gone and then destroys this object.
 */
using UnityEngine;

public class InGameHelpWindow : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several windows exist, the last one to wake is the one referenced here.
    /// </summary>
    public static InGameHelpWindow Instance;
    
    [SerializeField]
    private GameObject helpPanelLvl1;
    [SerializeField]
    private GameObject helpPanelLvl16;
    [SerializeField]
    private GameObject helpPanelLvl21;
    [SerializeField]
    private GameObject helpPanelLvl26;
    [SerializeField]
    private GameObject helpPanelLvl41;
    [SerializeField]
    private GameObject helpPanelLvl51;
    
    [SerializeField]
    private GameObject placeForPanel;
    [SerializeField]
    private GameObject dontShowMarker;

    private int currentLevel;
    /// <summary>
    /// Starts false on each load even if the pref is already 1, so the marker toggle always begins
    /// from the unticked state.
    /// </summary>
    private bool isMarkerPlaced;

    public static bool isWindowHided;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Levels are counted from zero, so case 15 is the sixteenth level, which is why its panel
        // field is named Lvl16.
        currentLevel = PlayerPrefs.GetInt("LevelNumber");

        switch (currentLevel)
        {
            case 0:
                // The key is built from the level, so for example level 15 reads "InGameHelp15". A
                // missing key reads as 0, so the panel is shown.
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl1);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            case 15:
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl16);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            case 20:
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl21);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            case 25:
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl26);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            case 40:
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl41);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            case 50:
                if (PlayerPrefs.GetInt("InGameHelp" + currentLevel) != 1)
                {
                    GameObject helpPanel = Instantiate(helpPanelLvl51);
                    helpPanel.transform.SetParent(placeForPanel.transform, false);
                }
                else
                {
                    CloseWindow();
                }
                break;
            default:
                CloseWindow();
                break;
        }
    }

    public void CloseWindow()
    {
        // GameManager is told before this object is destroyed, so it learns the window is closed
        // whether the window shut itself at once or the player closed it.
        GameManager.Instance.isHelpWindowHided = true;
        Destroy(gameObject);
    }

    /// <summary>
    /// Flips the tick mark and writes the per-level pref straight away. A ticked mark stores 1, so
    /// Start will skip this level's panel next time. Unticking it again stores 0.
    /// </summary>
    public void ChangeDontShowStatus()
    {
        if (isMarkerPlaced == false)
        {
            dontShowMarker.SetActive(true);
            PlayerPrefs.SetInt("InGameHelp" + currentLevel, 1);
            isMarkerPlaced = !isMarkerPlaced;
        }
        else
        {
            dontShowMarker.SetActive(false);
            PlayerPrefs.SetInt("InGameHelp" + currentLevel, 0);
            isMarkerPlaced = !isMarkerPlaced;
        }
    }
}
