/*
 * Translates main-menu labels on the attached Text into Russian when the system language is
 * Russian, and leaves other languages untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreenTranslator : MonoBehaviour
{
    private Text txtForTranslation;
    private void Awake()
    {
        txtForTranslation = GetComponent<Text>();
        Translate();
    }

    public void Translate()
    {
        // Runs in Awake, and again when MainDailyAdsController writes its offline message.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            // Each call compares the current text exactly; once translated, the text no longer
            // matches any English key, so calling again does nothing.
            if (txtForTranslation.text == "START")
            {
                txtForTranslation.text = "СТАРТ";
            }
            else if (txtForTranslation.text == "SETTINGS")
            {
                txtForTranslation.text = "НАСТРОЙКИ";
            }
            else if (txtForTranslation.text == "MUSIC")
            {
                txtForTranslation.text = "МУЗЫКА";
            }
            else if (txtForTranslation.text == "GUN SOUNDS")
            {
                txtForTranslation.text = "ЗВУКИ ОРУЖИЯ";
            }
            else if (txtForTranslation.text == "ZOMBIE ROAR")
            {
                txtForTranslation.text = "ЗВУКИ ЗОМБИ";
            }
            else if (txtForTranslation.text == "SOUNDS")
            {
                txtForTranslation.text = "ЗВУКИ";
            }
            else if (txtForTranslation.text == "SKIP INTRO")
            {
                txtForTranslation.text = "ПРОПУСТИТЬ ЗАСТАВКУ";
            }
            else if (txtForTranslation.text == "DAILY BONUS")
            {
                txtForTranslation.text = "ЕЖЕДНЕВНЫЙ БОНУС";
            }
            else if (txtForTranslation.text == "SKIP")
            {
                txtForTranslation.text = "ПРОПУСТИТЬ";
            }
            else if (txtForTranslation.text == "TAP THE BOX")
            {
                txtForTranslation.text = "НАЖМИ НА КОРОБКУ";
            }
            else if (txtForTranslation.text == "SORRY, NO SERVER CONNECTION")
            {
                // This branch applies only if the text set before the call is exactly this English
                // string.
                txtForTranslation.text = "НЕТ СВЯЗИ С СЕРВЕРОМ :(";
            }
        }
    }
}
