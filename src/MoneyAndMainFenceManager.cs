/*
 * Keeps the player's gold, main fence level, fence durability and assistant slot count in static
 * fields and persists them to a JSON file. On a first run Awake seeds defaults and writes them.
 * Otherwise it restores gold and level and derives durability and assistant slots from the level.
 */
using UnityEngine;
using System.IO;

//skrypt zajmujący się obsługą zapisu pieniędzy
//najważniejsza funkcja - zapisuje wytrzymałość fortu i jego poziom
//i liczba dostępnych asystentów 
public class MoneyAndMainFenceManager : MonoBehaviour
{
    public static MoneyAndMainFenceManager Instance;
    public static int[] mainFenceUpgradePrices;
    public static int gold;
    public static int mainFenceLevel;
    public static int mainFenceDurability;
    public static int assistantsSlots;
    string savePath;
    string savePathFile;

    void Awake()
    {
        Instance = this;
        // Five upgrade prices, rebuilt on every Awake.
        mainFenceUpgradePrices = new int[5] { 2500, 5000, 10000, 25000, 50000 };
        savePath = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ? Application.persistentDataPath : Application.dataPath;
        savePathFile = savePath + "/goldAndFence.json";

        if (!File.Exists(savePathFile))
        {
            // The file is closed at once so that SaveToFile can write to it.
            File.Create(savePathFile).Close();
            gold = 0;
            mainFenceLevel = 0;
            mainFenceDurability = 1000;
            assistantsSlots = 0;
            SaveToFile();
        }
        else
        {
            string dataFile = File.ReadAllText(savePathFile);
            SerializedMoneyAndFence money = JsonUtility.FromJson<SerializedMoneyAndFence>(dataFile);
            gold = money.gold;
            mainFenceLevel = money.mainFenceLevel;
            // Durability is 1000 plus 750 per level; level 2 gives 2500.
            mainFenceDurability = 1000 + 750 * mainFenceLevel; //0 - 1000, 1 - 1750 i tak dalej
            // Levels 4 and up give two assistant slots, and levels 2 and 3 give one. Levels 0 and
            // 1 leave the static field unchanged.
            if (mainFenceLevel > 3)
            {
                assistantsSlots = 2;
            }
            else if (mainFenceLevel > 1)
            {
                assistantsSlots = 1;
            }
        }
    }

    public void SaveToFile()
    {
        // Saves gold, level and durability. Assistant slots are not written, and Awake rebuilds
        // them from the level.
        string json = JsonUtility.ToJson(new SerializedMoneyAndFence { gold = MoneyAndMainFenceManager.gold, mainFenceLevel = mainFenceLevel, mainFenceDurability = mainFenceDurability });
        File.WriteAllText(savePathFile, json);
    }
}

/// <summary>
/// JSON shape of the save file. mainFenceDurability is written, but Awake recomputes it from the
/// level instead of reading it.
/// </summary>
[System.Serializable]
public class SerializedMoneyAndFence
{
    public int gold;
    public int mainFenceLevel;
    public int mainFenceDurability;
}
