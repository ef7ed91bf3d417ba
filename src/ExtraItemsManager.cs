/*
 * Keeps extra-item data as static state: a list of item entries and an array of item names per
 * equipment slot. Awake loads both from extraItemsParameters.json. On first run it creates the
 * file, seeds ten default items with Blitz in slot 0 and saves them. SaveToFile writes both back
 * together. Loading happens in Awake, and Unity runs all Awake calls before Start within a scene.
 * So the data is ready when the equipment screen fills its items tab in Start.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ExtraItemsManager : MonoBehaviour
{
    public static ExtraItemsManager Instance;
    public static List<SerializableExtraItem> actualSerializableItemList;
    /// <summary>
    /// Item names by slot index; null or empty entries mean an empty slot.
    /// </summary>
    public static string[] itemsInSlots;
    private string savePath;
    private string savePathFile;

    void Awake()
    {
        Instance = this;

        savePath = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
           ? Application.persistentDataPath
           : Application.dataPath;
        savePathFile = savePath + "/extraItemsParameters.json";


        actualSerializableItemList = new List<SerializableExtraItem>();
        // The default array holds six null entries; when loading from the file, the length comes
        // from the saved data instead.
        itemsInSlots = new string[6];


        if (!File.Exists(savePathFile))
        {
            File.Create(savePathFile).Close();

            SetInitialItemParameters();
            // Only slot 0 starts filled, with the one item that starts with an amount of 1.
            itemsInSlots[0] = "Blitz";

            SaveToFile();
        }
        else
        {
            // JsonUtility maps the saved wrapper back and replaces both static fields, discarding
            // the defaults just created.
            string jsonString = File.ReadAllText(savePathFile);
            SerializableItemList itemList = JsonUtility.FromJson<SerializableItemList>(jsonString);
            actualSerializableItemList = itemList.serializableItemList;
            itemsInSlots = itemList.serializableItemsInSlots;
        }
    }

    /// <summary>
    /// Seeds ten items at item level 0. They unlock at levels 0, 0, 0, 10, 15, 20, 25, 30, 35 and
    /// 40, and their maximum amounts range from 1 for Napalm to 5. Only Blitz starts with an amount
    /// of 1.
    /// </summary>
    private void SetInitialItemParameters()
    {
        SerializableExtraItem blitz = new SerializableExtraItem();
        blitz.itemName = "Blitz";
        blitz.itemLevel = 0;
        blitz.ammount = 1;
        blitz.maxAmmount = 2;
        blitz.availableOnLevel = 0;
        actualSerializableItemList.Add(blitz);

        SerializableExtraItem firstAidKit = new SerializableExtraItem();
        firstAidKit.itemName = "Repair";
        firstAidKit.itemLevel = 0;
        firstAidKit.ammount = 0;
        firstAidKit.maxAmmount = 2;
        firstAidKit.availableOnLevel = 0;
        actualSerializableItemList.Add(firstAidKit);

        SerializableExtraItem mine = new SerializableExtraItem();
        mine.itemName = "Mine";
        mine.itemLevel = 0;
        mine.ammount = 0;
        mine.maxAmmount = 5;
        mine.availableOnLevel = 0;
        actualSerializableItemList.Add(mine);

        SerializableExtraItem extraFence = new SerializableExtraItem();
        extraFence.itemName = "Fence";
        extraFence.itemLevel = 0;
        extraFence.ammount = 0;
        extraFence.maxAmmount = 5;
        extraFence.availableOnLevel = 10;
        actualSerializableItemList.Add(extraFence);

        SerializableExtraItem spikes = new SerializableExtraItem();
        spikes.itemName = "Spikes";
        spikes.itemLevel = 0;
        spikes.ammount = 0;
        spikes.maxAmmount = 2;
        spikes.availableOnLevel = 15;
        actualSerializableItemList.Add(spikes);

        SerializableExtraItem electricFence = new SerializableExtraItem();
        electricFence.itemName = "ElectricFence";
        electricFence.itemLevel = 0;
        electricFence.ammount = 0;
        electricFence.maxAmmount = 5;
        electricFence.availableOnLevel = 20;
        actualSerializableItemList.Add(electricFence);

        SerializableExtraItem monkey = new SerializableExtraItem();
        monkey.itemName = "MonkeyFighter";
        monkey.itemLevel = 0;
        monkey.ammount = 0;
        monkey.maxAmmount = 4;
        monkey.availableOnLevel = 25;
        actualSerializableItemList.Add(monkey);

        SerializableExtraItem kamikaze = new SerializableExtraItem();
        kamikaze.itemName = "Kamikaze";
        kamikaze.itemLevel = 0;
        kamikaze.ammount = 0;
        kamikaze.maxAmmount = 3;
        kamikaze.availableOnLevel = 30;
        actualSerializableItemList.Add(kamikaze);

        SerializableExtraItem airStrike = new SerializableExtraItem();
        airStrike.itemName = "AirStrike";
        airStrike.itemLevel = 0;
        airStrike.ammount = 0;
        airStrike.maxAmmount = 2;
        airStrike.availableOnLevel = 35;
        actualSerializableItemList.Add(airStrike);

        SerializableExtraItem napalm = new SerializableExtraItem();
        napalm.itemName = "Napalm";
        napalm.itemLevel = 0;
        napalm.ammount = 0;
        napalm.maxAmmount = 1;
        napalm.availableOnLevel = 40;
        actualSerializableItemList.Add(napalm);

    }

    /// <summary>
    /// Overwrites the whole file with the current list and slot array in one wrapper.
    /// </summary>
    public void SaveToFile()
    {
        SerializableItemList serializableItems = new SerializableItemList();
        serializableItems.serializableItemList = actualSerializableItemList;
        serializableItems.serializableItemsInSlots = itemsInSlots;

        string jsonString = JsonUtility.ToJson(serializableItems);

        File.WriteAllText(savePathFile, jsonString);
    }
}
