/*
 * Shows a panel of newly available items once per milestone level. On Start it reads the saved
 * opened level from PlayerPrefs. At levels 10, 15 and so on up to 55, it instantiates the matching
 * prefab under the panel parent unless that level's availability flag is already 1; otherwise it
 * hides itself. CloseAvailabilityPanel writes that flag, so later visits at the same level skip
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvailabilityWindow : MonoBehaviour
{
    /// <summary>
    /// Each prefab is named one above the level that shows it: level11Items appears when the opened
    /// level is 10, level16Items at 15, and so on up to level56Items at 55.
    /// </summary>
    [SerializeField]
    private GameObject level11Items;
    [SerializeField]
    private GameObject level16Items;
    [SerializeField]
    private GameObject level21Items;
    [SerializeField]
    private GameObject level26Items;
    [SerializeField]
    private GameObject level31Items;
    [SerializeField]
    private GameObject level36Items;
    [SerializeField]
    private GameObject level41Items;
    [SerializeField]
    private GameObject level46Items;
    [SerializeField]
    private GameObject level51Items;
    [SerializeField]
    private GameObject level56Items;
    /// <summary>
    /// Instantiated panels are parented here. SetParent with false keeps the prefab's local layout
    /// rather than its world position.
    /// </summary>
    [SerializeField]
    private GameObject parentForPanel;

    /// <summary>
    /// Read once in Start and reused by CloseAvailabilityPanel, so both build the key for the same
    /// level.
    /// </summary>
    private int currentOpenedLevel;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 when the key is missing. That value falls to the default case and hides
        // the window.
        currentOpenedLevel = PlayerPrefs.GetInt("OpenedLevel");

        // Worked case: opened level 25 builds the key Level25Availability. If it reads 0 the
        // level26Items panel is created; if it reads 1 the window hides. Levels not listed here,
        // such as 12, always hide the window.
        switch (currentOpenedLevel)
        {
            case 10:
                if (PlayerPrefs.GetInt("Level"+ currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level11Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    // A flag of 1 means the player already dismissed this level's panel.
                    gameObject.SetActive(false);
                }
                break;
            case 15:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level16Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 20:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level21Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 25:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level26Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 30:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level31Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 35:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level36Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 40:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level41Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 45:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level46Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 50:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level51Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 55:
                if (PlayerPrefs.GetInt("Level" + currentOpenedLevel + "Availability") != 1)
                {
                    GameObject level = Instantiate(level56Items);
                    level.transform.SetParent(parentForPanel.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            default:
                gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Stores 1 under the same key that Start checks, then hides the window, so later Starts at
    /// this level skip the panel.
    /// </summary>
    public void CloseAvailabilityPanel()
    {
        string key = "Level" + currentOpenedLevel + "Availability";
        PlayerPrefs.SetInt(key, 1);

        gameObject.SetActive(false);
    }
}
