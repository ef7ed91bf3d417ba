/*
 * Keeps the assistant roster and the assistant slots in static fields, loaded from a JSON file or
 * seeded into it when the component wakes. Awake either reads the file or builds four default
 * assistants and writes them out, and SaveToFile writes the same two fields back. The slot checks
 * compare slot contents against the four assistant names. In the Main scene, Start spawns the
 * slotted assistants at the nest's bottom and top positions. Other code edits the static list
 * directly and then calls SaveToFile to persist it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;

public class AssistantsManager : MonoBehaviour {

    public static AssistantsManager Instance;

    public static List<Assistant> actualAssistansList;
    /// <summary>
    /// Holds assistant names by slot index, and a null or empty entry means the slot is unused. A
    /// new save starts with two null entries.
    /// </summary>
    public static string[] assistantsInSlots;

    string savePath;
    string savePathFile;

    Vector3 bottomAssistantPosition;
    Vector3 topAssistantPosition;

    // Use this for initialization
    void Awake () {
        Instance = this;

        // Android and iPhone builds save under persistentDataPath, and every other platform saves
        // under dataPath.
        savePath = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : Application.dataPath;
        savePathFile = savePath + "/assistantsList.json";

        actualAssistansList = new List<Assistant>();
        assistantsInSlots = new string[2];

        //check if file is there and read from it
        if (!File.Exists(savePathFile))
        {
            // Close releases the stream that File.Create returns, so SaveToFile can open the same
            // file for writing a few lines below.
            File.Create(savePathFile).Close();
            InitialAssistants();
            print(actualAssistansList);
            print(assistantsInSlots);
            SaveToFile();
        }
        else
        {
            // Loading replaces both static fields with whatever the JSON holds, so after the first
            // run the file decides the roster and slots.
            string dataAsJson = File.ReadAllText(savePathFile);
            AssistantsList loadedData = JsonUtility.FromJson<AssistantsList>(dataAsJson);
            actualAssistansList = loadedData.serializedAssitantsList;
            assistantsInSlots = loadedData.assistantsInSlots;
        }

    }

    void Start()
    {
        // Start runs after Awake, so the slots are already loaded here, and assistants are spawned
        // only in the Main scene.
        if (SceneManager.GetActiveScene().name == "Main") PlaceAssistants();
    }

    /// <summary>
    /// Seeds the four default assistants, each at level 0 with its own unlock level, ammo, timing
    /// and fire point; the slots stay empty.
    /// </summary>
    void InitialAssistants()
    {
        //shmeiser
        Assistant shmeiserAssistant = new Assistant();
        shmeiserAssistant.assistantLevel = 0;
        shmeiserAssistant.availableOnLevel = 15;
        shmeiserAssistant.initialAmmoAmmount = 500;
        shmeiserAssistant.ammoAmmount = 2000;
        shmeiserAssistant.fireRate = 0.2f;
        shmeiserAssistant.reloadTime = 1f;
        shmeiserAssistant.gunPower = 1f;
        shmeiserAssistant.clipCapacity = 20;
        shmeiserAssistant.firePoint = new Vector3(-5.46f, -1.55f, 0f);
        shmeiserAssistant.gunName = "Shmeiser";
        actualAssistansList.Add(shmeiserAssistant);


        //freeze
        Assistant freezeAssistant = new Assistant();
        freezeAssistant.assistantLevel = 0;
        freezeAssistant.availableOnLevel = 25;
        freezeAssistant.initialAmmoAmmount = 500;
        freezeAssistant.ammoAmmount = 1000;
        freezeAssistant.fireRate = 4;
        freezeAssistant.reloadTime = 5f;
        freezeAssistant.gunPower = 2.2f;
        freezeAssistant.clipCapacity = 5;
        freezeAssistant.firePoint = new Vector3(-6.05f, -1.88f, 0f);
        freezeAssistant.gunName = "Freeze";
        actualAssistansList.Add(freezeAssistant);


        //grenade
        Assistant grenadeAssistant = new Assistant();
        grenadeAssistant.assistantLevel = 0; 
        grenadeAssistant.availableOnLevel = 35;
        grenadeAssistant.initialAmmoAmmount = 350;
        grenadeAssistant.ammoAmmount = 750;
        grenadeAssistant.fireRate = 0.9f;
        grenadeAssistant.reloadTime = 2f;
        grenadeAssistant.gunPower = 8f;
        grenadeAssistant.clipCapacity = 1;
        grenadeAssistant.firePoint = new Vector3(-5.64f, -2.23f, 0);
        grenadeAssistant.gunName = "Grenade";
        actualAssistansList.Add(grenadeAssistant);


        //antiair
        Assistant antiAirAssistant = new Assistant();
        antiAirAssistant.assistantLevel = 0;
        antiAirAssistant.availableOnLevel = 45;
        antiAirAssistant.initialAmmoAmmount = 500;
        antiAirAssistant.ammoAmmount = 1500;
        antiAirAssistant.fireRate = 1.5f;
        antiAirAssistant.reloadTime = 2.5f;
        antiAirAssistant.gunPower = 3.5f;
        antiAirAssistant.clipCapacity = 10;
        antiAirAssistant.firePoint = new Vector3(-6.28f, -1.42f, 0);
        antiAirAssistant.gunName = "AntiAir";
        actualAssistansList.Add(antiAirAssistant);
    }

    public void SaveToFile()
    {
        // Wraps the two statics in AssistantsList so JsonUtility writes them as one object,
        // overwriting the whole file.
        AssistantsList listToSerialize = new AssistantsList();
        listToSerialize.serializedAssitantsList = actualAssistansList;
        listToSerialize.assistantsInSlots = assistantsInSlots;
        string dataAsJson = JsonUtility.ToJson(listToSerialize);
        File.WriteAllText(savePathFile, dataAsJson);
    }

    public int GetNumberOfAssistantsInSlots()
    {
        int slots = 0;

        // Only the four known assistant names count, and null, empty or unknown entries are
        // skipped. Example: {null, "Grenade"} gives 1.
        foreach (string name in assistantsInSlots)
        {
            if (name == "Shmeiser" || name == "Freeze" || name == "Grenade" || name == "AntiAir")
            {
                slots++;
            }
        }

        return slots;
    }

    public bool IsSlotEmpty(int slotNumber)
    {
        // An index outside the array's bounds throws IndexOutOfRangeException, and any name other
        // than the four assistants counts as empty.
        string assistantName = assistantsInSlots[slotNumber];

        if(assistantName == "Shmeiser" || assistantName == "Freeze" || assistantName == "Grenade" || assistantName == "AntiAir")
        {
            return false;
        }

        return true;
    }

    void PlaceAssistants()
    {
        bottomAssistantPosition = FenceAndNestRepresentation.Instance.GetNestPlacement().GetBottomPosition().position;
        topAssistantPosition = FenceAndNestRepresentation.Instance.GetNestPlacement().GetTopPosition().position;

        bool isBottomPositionTaken = false;

        // The first non-empty slot goes to the bottom position and any later one to the top.
        // Example: {null, "Freeze"} puts Freeze at the bottom.
        foreach (string name in assistantsInSlots)
        {
            if (!string.IsNullOrEmpty(name))
            {
                if (!isBottomPositionTaken)
                {
                    Instantiate(AssistantsPrefabHolder.Instance.GetAssistantPrefab(name), bottomAssistantPosition, Quaternion.identity);
                    isBottomPositionTaken = true;

                }
                else
                {
                    Instantiate(AssistantsPrefabHolder.Instance.GetAssistantPrefab(name), topAssistantPosition, Quaternion.identity);
                }
            }
        }
    }

    public List<Assistant> GetAssistantsList()
    {
        // Returns the live static list, not a copy, so changes made through it are what SaveToFile
        // later writes.
        return actualAssistansList;
    }
}
