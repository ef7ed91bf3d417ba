/*
 * Makes a level button on the map load its level. On click it finds its own index in
 * LevelListHolder's button list and passes that zero-based index to the shared LevelLoader.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    
    private Button button;
    int level;
    LevelLoader levelLoader;
    
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();

        button.onClick.AddListener(GetLevelNumber);
    }

    private void GetLevelNumber()
    {
        // IndexOf returns -1 if this button is not in the list, and that value is passed on
        // unchanged.
        int level = LevelListHolder.Instance.levelButtonsList.IndexOf(button);
        LevelListHolder.Instance.GetLevelLoader().LoadLevel(level);

    }

}
