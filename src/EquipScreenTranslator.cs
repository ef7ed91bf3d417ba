/*
 * Replaces the English label on the attached Text with a Russian one, once in Awake, when the
 * device language is Russian; other languages keep the text as authored.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipScreenTranslator : MonoBehaviour
{
    private Text txtForTranslation;
    private void Awake()
    {
        // Requires a Text component on the same GameObject.
        txtForTranslation = GetComponent<Text>();
        Translate();
    }

    private void Translate()
    {
        // Matching is exact and case-sensitive, so the label must equal one of these strings
        // character for character; unmatched text is left unchanged.
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            if (txtForTranslation.text == "GUNS")
            {
                txtForTranslation.text = "ОРУЖИЕ";
            }
            else if (txtForTranslation.text == "ITEMS")
            {
                txtForTranslation.text = "ПРЕДМЕТЫ";
            }
            else if (txtForTranslation.text == "ASSISTANTS")
            {
                txtForTranslation.text = "ПОМОЩНИКИ";
            }
            else if (txtForTranslation.text == "FENCE")
            {
                txtForTranslation.text = "ЗАБОР";
            }
            else if (txtForTranslation.text == "NOW AVAILABLE")
            {
                txtForTranslation.text = "ТЕПЕРЬ ДОСТУПНО";
            }
            else if (txtForTranslation.text == "DON'T SHOW THIS MESAGE AGAIN")
            {
                txtForTranslation.text = "НЕ ПОКАЗЫВАТЬ ЭТО СООБЩЕНИЕ";
            }
            else if (txtForTranslation.text == "Upgrade")
            {
                // Both "Upgrade" and "UPGRADE" map to the same Russian label, and likewise "Buy"
                // and "BUY", though only "Buy" also changes the font size.
                txtForTranslation.text = "УЛУЧШИТЬ";
            }
            else if (txtForTranslation.text == "BUY")
            {
                txtForTranslation.text = "КУПИТЬ";
            }
            else if (txtForTranslation.text == "MAP")
            {
                txtForTranslation.text = "КАРТА";
            }
            else if (txtForTranslation.text == "UPGRADE")
            {
                txtForTranslation.text = "УЛУЧШИТЬ";
            }
            else if (txtForTranslation.text == "Any purchase removes non Rewarded advertisment.")
            {
                txtForTranslation.text = "ЛЮБАЯ ПОКУПКА ОТКЛЮЧАЕТ НЕВОЗНАГРАЖДАЕМУЮ РЕКЛАМУ";
            }

            else if (txtForTranslation.text == "Buy")
            {
                // A font size is set only for these three labels, to 30, 28 and 24 in turn; every
                // other label keeps its authored size.
                txtForTranslation.fontSize = 30;
                txtForTranslation.text = "КУПИТЬ";
            }
            else if (txtForTranslation.text == "DRAG'N DROP TO EQUIP")
            {
                txtForTranslation.fontSize = 28;
                txtForTranslation.text = "ПЕРЕТАЩИ ПРЕДМЕТ В СЛОТ, ЧТОБЫ ЭКИПИРОВАТЬСЯ";
            }
            else if (txtForTranslation.text == "GET FREE CLIPS/ITEMS/ASSISTANT AMMUNITION")
            {
                txtForTranslation.fontSize = 24;
                txtForTranslation.text = "ПОЛУЧИ БЕСПЛАТЫЕ ПАТРОНЫ, ПРЕДМЕТЫ ИЛИ ПАТРОНЫ ДЛЯ ПОМОЩНИКА";
            }
            else if (txtForTranslation.text == "ONCE PER DAY YOU COULD GAIN 2000 COINS FOR FREE")
            {
                txtForTranslation.text = "РАЗ В ДЕНЬ В МОЖЕТЕ БЕСПЛАТНО ПОЛУЧИТЬ 2000 МОНЕТ";
            }

        }
    }
}
