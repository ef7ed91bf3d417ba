/*
 * Shows a one-time help window for the first three opened levels. On start it reads OpenedLevel
 * from PlayerPrefs and picks the matching prefab. If the key HelpWindow<n>Level does not hold 1,
 * it instantiates that prefab as a child of this object; if it does hold 1, this holder object is
 * deactivated. For any opened level above 2 no case matches and the holder stays active with
 * nothing in it.
 */
using UnityEngine;

public class HelpWindowManager : MonoBehaviour
{

    [SerializeField]
    private GameObject helpWindowLv0;
    [SerializeField]
    private GameObject helpWindowLv1;
    [SerializeField]
    private GameObject helpWindowLv2;

    private int currentOpenedLevel;

    // Start is called before the first frame update
    void Start()
    {
        currentOpenedLevel = PlayerPrefs.GetInt("OpenedLevel");

        switch (currentOpenedLevel)
        {
            case 0:
                // For level 0 the key is HelpWindow0Level. A missing key reads as 0, so the window
                // keeps appearing until the value 1 is stored under that key.
                if (PlayerPrefs.GetInt("HelpWindow" + currentOpenedLevel + "Level") != 1)
                {
                    GameObject helpWindow = Instantiate(helpWindowLv0);
                    // Passing false as worldPositionStays keeps the prefab's local layout, so it
                    // sits inside this UI parent as authored.
                    helpWindow.transform.SetParent(gameObject.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("HelpWindow" + currentOpenedLevel + "Level") != 1)
                {
                    GameObject helpWindow = Instantiate(helpWindowLv1);
                    helpWindow.transform.SetParent(gameObject.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("HelpWindow" + currentOpenedLevel + "Level") != 1)
                {
                    GameObject helpWindow = Instantiate(helpWindowLv2);
                    helpWindow.transform.SetParent(gameObject.transform, false);
                }
                else
                {
                    gameObject.SetActive(false);
                }
                break;
        }


    }

  


}
