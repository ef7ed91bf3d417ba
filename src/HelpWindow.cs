/*
 * Hides its own GameObject on close and toggles a "don't show" choice, which switches a marker
 * object and saves 1 or 0 in PlayerPrefs for the level stored under "OpenedLevel".
 */
using UnityEngine;

public class HelpWindow : MonoBehaviour
{
    [SerializeField]
    private GameObject acceptMarker;
    bool isDontShowMarked = false;

    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }
    public void AcceptDontShow()
    {
        isDontShowMarked = !isDontShowMarked;

        if (isDontShowMarked)
        {
            acceptMarker.SetActive(true);
            // With "OpenedLevel" at 3, the key becomes "HelpWindow3Level".
            PlayerPrefs.SetInt("HelpWindow"+ PlayerPrefs.GetInt("OpenedLevel") + "Level", 1);
        }
        else
        {
            acceptMarker.SetActive(false);
            PlayerPrefs.SetInt("HelpWindow" + PlayerPrefs.GetInt("OpenedLevel") + "Level", 0);
        }

    }
}
