/*
 * Slides the level map horizontally between four fixed positions using next and previous buttons.
 * It starts on the screen that holds the highest opened level. Each screen index has its own
 * anchored x value while y stays as is. Every move ends in CheckButtonsVisibility, which hides the
 * button that would go past the first or last screen.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map scrolls in four screens of 15 levels each; activeScreen is the screen index 0 to 3.
/// </summary>
public class MapController : MonoBehaviour
{

    int activeScreen;

    [SerializeField]
    private RectTransform mapBackgroundRect;

    [SerializeField]
    private GameObject    nextScreenButton;
    [SerializeField]
    private GameObject    previousScreenButton;
    
    // Start is called before the first frame update
    void Start()
    {
        int currentLoaedLevel = PlayerPrefs.GetInt("OpenedLevel");
        // Only x changes; y is kept so the vertical placement from the layout stays.
        float anchoredY = mapBackgroundRect.anchoredPosition.y;

        // OpenedLevel is zero-based, so above 44 means level 46 onward. For example, OpenedLevel
        // 20 is above 14 but not above 29, so the map opens on screen 1.
        if (currentLoaedLevel > 44)
        {
           mapBackgroundRect.anchoredPosition = new Vector2( 2161.54f,anchoredY);
            activeScreen = 3;
        }
        else if(currentLoaedLevel > 29)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(2853f,anchoredY);
            activeScreen = 2;
        }
        else if(currentLoaedLevel > 14)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(3541.208f, anchoredY);
            activeScreen = 1;
        }
        else
        {
            mapBackgroundRect.anchoredPosition = new Vector2(4216.5f, anchoredY);
            activeScreen = 0;
        }

        CheckButtonsVisibility();
    }

    public void NextScreen()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
        float anchoredY = mapBackgroundRect.anchoredPosition.y;

        // There is no bounds check here; hiding the next button on screen 3 is what keeps
        // activeScreen from passing 3 through the UI.
        activeScreen += 1;
      if(activeScreen == 1)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(3541.208f, anchoredY);
        }else if(activeScreen == 2)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(2853f, anchoredY);
        }
        else if(activeScreen == 3)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(2161.54f, anchoredY);
        }
        CheckButtonsVisibility();
    }

    public void PreviousScreen()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
        float anchoredY = mapBackgroundRect.anchoredPosition.y;

        // Likewise, hiding the previous button on screen 0 is what keeps activeScreen from going
        // below 0.
        activeScreen -= 1;
        if (activeScreen == 0)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(4216.5f, anchoredY);
        }
        else if (activeScreen == 1)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(3541.208f, anchoredY);
        }
        else if (activeScreen == 2)
        {
            mapBackgroundRect.anchoredPosition = new Vector2(2853f, anchoredY);
        }
      
        CheckButtonsVisibility();
    }

    /// <summary>
    /// On screens 0 and 3 only one button is hidden, and the other keeps its current state; screens
    /// 1 and 2 show both.
    /// </summary>
    private void CheckButtonsVisibility()
    {

        if(activeScreen == 0)
        {
            previousScreenButton.SetActive(false);
        }else if(activeScreen == 3)
        {
            nextScreenButton.SetActive(false);
        }
        else
        {
            previousScreenButton.SetActive(true);
            nextScreenButton.SetActive(true);
        }

    }
}
