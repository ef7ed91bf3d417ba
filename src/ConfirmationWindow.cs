/*
 * Fills a shared confirmation dialog for the equipment screen. Each of the three confirmation
 * methods wires the confirm button to an ad, buy or upgrade action on other singletons and sets an
 * English prompt chosen by the active equipment tab. Translate then swaps in Russian text when the
 * system language is Russian. CloseConfirmationWindow strips the button's listeners and clears the
 * text. It must run between two confirmations, because the methods here only add listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationWindow : MonoBehaviour
{
    public static ConfirmationWindow Instance;

    [SerializeField]
    private Button confirmationButton;
    [SerializeField]
    private Text text;

    private GameObject selectedInfRect;

    void Awake()
    {
        Instance = this;
    }

    

    /// <summary>
    /// Without internet, the confirm button is hidden, only the apology is shown, and no listener
    /// is added; CloseConfirmationWindow turns the button back on. With a connection, the button is
    /// bound to showing a rewarded ad.
    /// </summary>
    public void AdsBuyableItemConfirmation()
    {
        if (!UtilityManager.Instance.IsInternetConnected())
        {
            confirmationButton.gameObject.SetActive(false);
            text.text = "SORRY,NO INTERNET CONNECTION";
            Translate();
            return;
        }


        confirmationButton.onClick.AddListener(UnityRewardableAdsManager.Instance.ShowAds);

        // Tabs other than the three listed leave the text as it was, which is empty after a close.
        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                text.text = "WATCH ADVERTISMENT AND GET TWO CLIPS OF AMMUNITION FREE";
                break;
            case TabType.Items:
                text.text = "WATCH ADVERTISMENT AND GET ONE ITEM FREE";
                break;
            case TabType.Assistants:
                text.text = "WATCH ADVERTISMENT AND GET AMMUNITION FOR ASSISTANT FREE";
                break;
        }

        Translate();
    }

    public void CoinBuyableItemConfirmation()
    {
        // The button calls TouchManager's Buy, and the prompt depends only on the active tab.
        confirmationButton.onClick.AddListener(TouchManager.Instance.Buy);

        switch (EquipmentUIManager.activeTabType)
        {
            case TabType.Guns:
                text.text = "BUY CLIP OF AMMUNITION";
                break;
            case TabType.Items:
                text.text = "BUY ONE ITEM";
                break;
            case TabType.Assistants:
                text.text = "BUY AMMUNITION FOR ASSISTANT";
                break;
        }

        Translate();
    }

    /// <summary>
    /// The main barrier tab has its own upgrade handler and a fixed prompt. The other tabs share
    /// TouchManager's Upgrade and differ only in their text.
    /// </summary>
    public void CoinUpgradeConfirmation()
    {
        if (EquipmentUIManager.activeTabType != TabType.MainBarrier)
        {
            confirmationButton.onClick.AddListener(TouchManager.Instance.Upgrade);

            switch (EquipmentUIManager.activeTabType)
            {
                case TabType.Guns:
                    text.text = "UPGRADE GUN";
                    break;
                case TabType.Items:
                    text.text = "UPGRADE ITEM";
                    break;
                case TabType.Assistants:
                    text.text = "UPGRADE ASSISTANT";
                    break;
            }
        }
        else
        {
            confirmationButton.onClick.AddListener(TouchManager.Instance.UpgradeMainFence);
            text.text = "UPGRADE FENCE";
        }

        Translate();
    }

    public void CloseConfirmationWindow()
    {
        SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);

        // Removing the listeners here keeps the next confirmation from also running this one's
        // action.
        RemoveListenersFromConfirmationButton();

        confirmationButton.gameObject.SetActive(true);

        text.text = string.Empty;

        gameObject.SetActive(false);

        confirmationButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Exposes the label and button so other scripts can set their own prompt or hide the button.
    /// Such text does not pass through the private Translate.
    /// </summary>
    public Text GetConfirmationText()
    {
        return text;
    }

    public GameObject GetConfirmationButton()
    {
        return confirmationButton.gameObject;
    }

    private void RemoveListenersFromConfirmationButton()
    {
        confirmationButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Matches the exact English strings set above and replaces them with Russian ones, so an
    /// English prompt changed in one place must also be changed here. Text with no match stays as
    /// it is, and so does all text under any other system language.
    /// </summary>
    private void Translate()
    {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            if (text.text == "SORRY,NO INTERNET CONNECTION")
            {
                text.text = "ИЗВИНИТЕ, НЕТ ИНТЕРНЕТА";
            }
            else if (text.text == "WATCH ADVERTISMENT AND GET TWO CLIPS OF AMMUNITION FREE")
            {
                text.text = "ПОСМОТРЕТЬ РЕКЛАМУ И ПОЛУЧИТЬ ДВЕ ОБОЙМЫ ДЛЯ ОРУЖИЯ";
            }
            else if (text.text == "WATCH ADVERTISMENT AND GET ONE ITEM FREE")
            {
                text.text = "ПОСМОТРЕТЬ РЕКЛАМУ И ПОЛУЧИТЬ ПРЕДМЕТ";
            }
            else if (text.text == "WATCH ADVERTISMENT AND GET AMMUNITION FOR ASSISTANT FREE")
            {
                text.text = "ПОСМОТРЕТЬ РЕКЛАМУ И ПОЛУЧИТЬ ПАТРОНЫ ДЛЯ ПОМОЩНИКА";
            }
            else if (text.text == "BUY CLIP OF AMMUNITION")
            {
                text.text = "КУПИТЬ ОБОЙМУ ПАТРОНОВ ДЛЯ ОРУЖИЯ";
            }
            else if (text.text == "BUY ONE ITEM")
            {
                text.text = "КУПИТЬ ПРЕДМЕТ";
            }
            else if (text.text == "BUY AMMUNITION FOR ASSISTANT")
            {
                text.text = "КУПИТЬ ОБОЙМУ ПАТРОНОВ ДЛЯ ПОМОЩНИКА";
            }
            else if (text.text == "UPGRADE GUN")
            {
                text.text = "УЛУЧШИТЬ ОРУЖИЕ";
            }
            else if (text.text == "UPGRADE ITEM")
            {
                text.text = "УЛУЧШИТЬ ПРЕДМЕТ";
            }
            else if (text.text == "UPGRADE ASSISTANT")
            {
                text.text = "УЛУЧШИТЬ ПОМОЩНИКА";
            }
            else if (text.text == "UPGRADE FENCE")
            {
                text.text = "УЛУЧШИТЬ ЗАБОР";
            }
        }
    }
}
