/*
 * Picks one of four background prefabs based on the saved LevelNumber and instantiates it as a
 * child of this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundChanger : MonoBehaviour
{
    [SerializeField]
    private GameObject cityBackground, forestBackground, jungleBackground, desertBackground;
    

    private void Awake()
    {
        int levelNumber = PlayerPrefs.GetInt("LevelNumber");
        // Levels 0–14 use the city, 15–29 the forest, 30–44 the jungle, and 45 or more the desert.
        // A missing key reads as 0, which gives the city.
        if (levelNumber >= 45)
        {
            SetBackground(desertBackground);
        }
        else if (levelNumber >= 30)
        {
            SetBackground(jungleBackground);
        }
        else if (levelNumber >= 15)
        {
            SetBackground(forestBackground);
        }
        else
        {
            SetBackground(cityBackground);
        }
    }

    private void SetBackground(GameObject background)
    {
        GameObject newBackground = Instantiate(background);
        newBackground.transform.parent = gameObject.transform;
    }
}
