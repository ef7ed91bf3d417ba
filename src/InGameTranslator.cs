/*
 * Translates the pause, win and lose labels of the attached Text into Russian once in Awake when
 * the system language is Russian.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameTranslator : MonoBehaviour
{
    private Text txtForTranslation;
    private void Awake()
    {
        txtForTranslation = GetComponent<Text>();
        Translate();
    }

    private void Translate()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            if (txtForTranslation.text == "Pause")
            {
                txtForTranslation.text = "ПАУЗА";
            }
            else if (txtForTranslation.text == "WIN")
            {
                txtForTranslation.text = "ПОБЕДА";
            }
            else if (txtForTranslation.text == "LOSE")
            {
                // Only the lose label also gets a fixed font size of 55; the others keep their
                // authored size.
                txtForTranslation.fontSize = 55;
                txtForTranslation.text = "ПОРАЖЕНИЕ";
            }
        }
    }
}
