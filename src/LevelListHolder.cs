/*
 * Publishes itself as the static Instance. In Awake it labels each level button 1, 2, 3 and so on,
 * and locks every button past the highest opened level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelListHolder : MonoBehaviour
{

 public static LevelListHolder Instance;

    public List<Button> levelButtonsList;

    [SerializeField]
    private LevelLoader levelLoader;

    void Awake()
    {
        Instance = this;

        for(int i = 0; i < levelButtonsList.Count; i++)
        {
            int number = i + 1;
            Button btn = levelButtonsList[i];
            btn.gameObject.GetComponentInChildren<Text>().text = number.ToString();

          

            // OpenedLevel is zero-based. With OpenedLevel 2, buttons at index 0 to 2 stay usable;
            // from index 3 onward each button is disabled and its child at index 1 is activated.
            if (i > PlayerPrefs.GetInt("OpenedLevel"))
            {
                btn = levelButtonsList[i];
                btn.enabled = false;
                btn.transform.GetChild(1).gameObject.SetActive(true);

            }


        }
    }

    public LevelLoader GetLevelLoader()
    {
        return this.levelLoader;
    }
}
