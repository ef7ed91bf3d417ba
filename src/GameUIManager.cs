/*
 * Builds the in-level button panel, keeps its ammo and item counters in sync, and shows or hides
 * the pause, win and lose panels. Awake creates the counter lists. Start then reads slot contents
 * and counts from the static data of GunManager and ExtraItemsManager, so that data must already
 * be loaded. For each filled slot it instantiates the matching button prefab, adds a counter as
 * its child, and registers the counter in one of two lists. Later calls to UpdateAmmoCounter and
 * UpdateItemCounter find a counter by its type string and rewrite the amount it shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so a later instance replaces an earlier one.
    /// </summary>
    public static GameUIManager Instance;
    public GameObject panelStub;
    public GameObject pauseElements;
    public GameObject winElements;
    public GameObject loseElements;
    public GameObject ammountCounterPrefab;
    List<AmmountCounter> ammoCountersList;
    /// <summary>
    /// Name of the gun whose counter UpdateAmmoCounter() refreshes from the active gun; the value
    /// "Magnum" turns that refresh off.
    /// </summary>
    string activeAmmoAmmountCounter;

    List<AmmountCounter> itemCounterList;

    public Text moneyGained;
    public GameObject adsButton;
    
    void Awake()
    {
        Instance = this;
        // Hidden at start so no overlay covers the level until ShowPanel is called.
        panelStub.SetActive(false);
        ammoCountersList = new List<AmmountCounter>();
        itemCounterList = new List<AmmountCounter>();
    }

    void Start()
    {
        //to mechanizm tworzy przyciski broni i ich liczniki na panelu ekranowym
        for(int i = 0; i < GunButtonsHolder.Instance.gunSlots.Count; i++)
        {
            // Empty slots get no button. The index i pairs the saved gun name with the UI slot at
            // the same position.
            if(GunManager.gunsInSlots[i] != string.Empty)
            {
                GunType gunType = UtilityManager.Instance.StringToGunType(GunManager.gunsInSlots[i]); //zmieniamy string na odpowiadający mu enum
                foreach (GameObject buttonPrefab in GunButtonList.Instance.GetGunButtons())
                {
                    if (buttonPrefab.GetComponent<GunButtonInformation>().gunType == gunType)
                    {
                        GameObject button = Instantiate(buttonPrefab); //tworzymy przycisk
                        button.transform.SetParent(GunButtonsHolder.Instance.gunSlots[i].transform, false);
                        GameObject counterObject = Instantiate(ammountCounterPrefab); //tworzymy licznik
                        counterObject.transform.SetParent(button.transform, false);

                        AmmountCounter counter = counterObject.GetComponent<AmmountCounter>();
                        string gunName = GunManager.gunsInSlots[i];
                        //najpierw przypisujemy mu odpowiadający pocisk
                        //a później pobieramy zapisane w mechanizmie dane o ilości pocisków do wyświetlenia
                        foreach (ChangeableGunsParams gunParams in GunManager.Instance.GetActualChangeableParamsList())
                        {
                            // Magnum's counter shows a dash instead of a number and is never added
                            // to ammoCountersList, so no later update reaches it. The check
                            // repeats for every params entry but sets the same text each time.
                            if(gunName == "Magnum")
                            {
                                 counter.GetComponentInChildren<Text>().text = "-";
                                 continue;
                            }
                            // Other guns take their starting count from the params entry with the
                            // same name; for example, a fresh save gives Shotgun 20.
                            if (gunParams.gunName == gunName)
                            {
                                counter.SetObjectType(gunName);
                                counter.UpdateAmmount(gunParams.ammoAmmount);
                                ammoCountersList.Add(counter); //dodajemy licznik do listy liczników
                            }
                        }
                    }
                }
            }
            // Leaves Magnum as the active counter, so UpdateAmmoCounter() does nothing until
            // another gun is selected.
            SetActiveAmmoCounter("Magnum");
        }
        //to mechanizm tworzy przyciski przedmiotów
        for (int i = 0; i < ExtraItemsHolder.Instance.itemSlots.Count; i++)
        {
            if (ExtraItemsManager.itemsInSlots[i] != string.Empty)
            {
                ItemType itemType = UtilityManager.Instance.StringToItemType(ExtraItemsManager.itemsInSlots[i]);
                foreach (GameObject buttonPrefab in ItemButtonsList.Instance.GetItembuttonsList())
                {
                    if (buttonPrefab.GetComponent<ItemButtonInformation>().itemType == itemType)
                    {
                        GameObject button = Instantiate(buttonPrefab);
                        button.transform.SetParent(ExtraItemsHolder.Instance.itemSlots[i].transform, false);
                        GameObject counterObject = Instantiate(ammountCounterPrefab);
                        counterObject.transform.SetParent(button.transform, false);

                        AmmountCounter counter = counterObject.GetComponent<AmmountCounter>();
                        counter.SetObjectType(ExtraItemsManager.itemsInSlots[i]);
                        foreach(SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
                        {
                            // An item counter is registered even when no saved item matches its
                            // name; in that case its displayed amount stays as the prefab had it.
                            if(counter.GetType() == item.itemName)
                            {
                                counter.UpdateAmmount(item.ammount);
                            }
                        }
                        itemCounterList.Add(counter);
                    }
                }
            }
        }
    }

    //Gdy GM zces timescale, to wszystkie te funkcje się odpalą i wywołają panele w UI
    public void ShowPanel(GameState state)
    {
        switch(state)
        {
            case GameState.Pause:
                panelStub.SetActive(true);
                pauseElements.SetActive(true);
                break;
            case GameState.Win:
                // Coins gained is the gold difference since the level started; for example, 1500
                // now and 1200 at the start shows COINS GAINED: 300.
                moneyGained.text = "COINS GAINED: " + (MoneyAndMainFenceManager.gold - GameManager.goldOnLevelStart).ToString();
                panelStub.SetActive(true);
                winElements.SetActive(true);
                break;
            case GameState.Lose:
                panelStub.SetActive(true);
                loseElements.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Mirrors ShowPanel by turning off the shared backdrop and the panel for the given state;
    /// states without a case do nothing.
    /// </summary>
    public void HidePanel(GameState state)
    {
        switch (state)
        {
            case GameState.Pause:
                panelStub.SetActive(false);
                pauseElements.SetActive(false);
                break;
            case GameState.Win:
                panelStub.SetActive(false);
                winElements.SetActive(false);
                break;
            case GameState.Lose:
                panelStub.SetActive(false);
                loseElements.SetActive(false);
                break;
        }
    }

    public void HideAdsButton()
    {
        adsButton.SetActive(false);
    }

    //funkcje update ammount counter obsługuja zmiany ilości pocisków w panelu
    public void SetActiveAmmoCounter(string newCounter)
    {
        activeAmmoAmmountCounter = newCounter;
    }

    /// <summary>
    /// Refreshes the active gun's counter from ActiveGun's current ammo and stops at the first
    /// counter of that type. Nothing happens for Magnum or for a gun that has no counter.
    /// </summary>
    public void UpdateAmmoCounter()
    {
        if (activeAmmoAmmountCounter != "Magnum")
        {
            foreach (AmmountCounter a in ammoCountersList)
            {
                if (a.GetType() == activeAmmoAmmountCounter)
                {
                    a.UpdateAmmount(ActiveGun.Instance.GetAmmoAmmount());
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Updates a counter only if ammoType names a gun in the params list. The given amount is shown
    /// as passed in, not read from the params, and only the first counter of that type changes.
    /// </summary>
    public void UpdateAmmoCounter(string ammoType, int ammoAmmount)
    {
        foreach (ChangeableGunsParams p in GunManager.actualChangeableGunsParams)
        {
            if (ammoType == p.gunName)
            {
                foreach (AmmountCounter a in ammoCountersList)
                {
                    if (a.GetType() == ammoType)
                    {
                        a.UpdateAmmount(ammoAmmount);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads the current amount from a saved item whose name matches and writes it to the first
    /// counter of that type. An unknown name or a missing counter changes nothing.
    /// </summary>
    public void UpdateItemCounter(string itemType)
    {
        foreach(SerializableExtraItem ex in ExtraItemsManager.actualSerializableItemList)
        {
            if(ex.itemName == itemType)
            {
                foreach (AmmountCounter a in itemCounterList)
                {
                    if (a.GetType() == itemType)
                    {
                        a.UpdateAmmount(ex.ammount);
                        return;
                    }
                }
            }
        }
    }
}
