/*
 * Shows the shared gold total from MoneyAndMainFenceManager in a child Text. When the total rises,
 * the shown number counts up 10 gold per frame. When it falls, it counts down the same way, but
 * only in the EquipScreen scene; in any other scene a drop is shown at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GoldCounter : MonoBehaviour
{

    Text goldCounterText;

    int goldOnScreen;
    void Start()
    {
        goldCounterText = GetComponentInChildren<Text>();
        goldOnScreen = MoneyAndMainFenceManager.gold;
        goldCounterText.text = MoneyAndMainFenceManager.gold.ToString();
    }

    private void Update()
    {
        if (goldOnScreen < MoneyAndMainFenceManager.gold)
        {
            // Mathf.Min stops the step from overshooting: with 95 shown and a target of 100, it
            // shows 100 rather than 105.
            goldOnScreen = Mathf.Min(goldOnScreen + 10, MoneyAndMainFenceManager.gold);
            goldCounterText.text = goldOnScreen.ToString();
        }
        else if (goldOnScreen > MoneyAndMainFenceManager.gold && SceneManager.GetActiveScene().name == "EquipScreen")
        {
            goldOnScreen = Mathf.Max(goldOnScreen - 10, MoneyAndMainFenceManager.gold);
            goldCounterText.text = goldOnScreen.ToString();
        }
        else
        {
            // Reached when the numbers are equal, or when gold fell outside EquipScreen; the text
            // snaps to the real total while goldOnScreen keeps its old value.
            goldCounterText.text = MoneyAndMainFenceManager.gold.ToString();
        }


    }

}
