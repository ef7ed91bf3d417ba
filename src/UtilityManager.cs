using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds shared prefabs, converts between type enums and their saved names, and saves the
/// managers present in the scene.
/// </summary>
public class UtilityManager : MonoBehaviour
{
    public static UtilityManager Instance;
    public static GameObject canvas;
    public GameObject lifeBarPrefab;
    public GameObject debuffManager;
    public GameObject poisonedDebuff;
    public GameObject freezedDebuff;
    public GameObject firedDebuff;
    public GameObject zombieBullet;
    public GameObject spittingZombieBullet;
    public GameObject smallHippoZombie;
    public GameObject EggChildZombie;
    public GameObject rewardTextPrefab;

    void Awake()
    {
        Instance = this;
        canvas = GameObject.Find("Canvas");
    }

    /// <summary>
    /// RewardText puts itself under the canvas when initialised.
    /// </summary>
    public void InstantiateRewardText(GameObject zombie, int reward)
    {
        GameObject rewardText = Instantiate(rewardTextPrefab);
        rewardText.GetComponent<RewardText>().InitializeRewardText(zombie, reward);
    }

    public void InstantiateSuperKillText(Vector3 position)
    {
        GameObject superKillText = Instantiate(rewardTextPrefab);
        superKillText.GetComponent<RewardText>().InitializeSuperKillText(position);
    }

    public GunType StringToGunType(string gunName)
    {
        if (string.IsNullOrEmpty(gunName))
        {
            return GunType.NoWeapon;
        }
        return (GunType)System.Enum.Parse(typeof(GunType), gunName);
    }

    public ItemType StringToItemType(string itemName)
    {
        if (string.IsNullOrEmpty(itemName))
        {
            return ItemType.NoItem;
        }
        return (ItemType)System.Enum.Parse(typeof(ItemType), itemName);
    }

    public AssistantType StringToAssistantType(string assistantName)
    {
        if (string.IsNullOrEmpty(assistantName))
        {
            return AssistantType.NoAssistant;
        }
        return (AssistantType)System.Enum.Parse(typeof(AssistantType), assistantName);
    }

    /// <summary>
    /// NoWeapon gives an empty string, which is how the save data marks an empty slot.
    /// </summary>
    public string GunTypeToString(GunType gunType)
    {
        if (gunType == GunType.NoWeapon)
        {
            return string.Empty;
        }
        return gunType.ToString();
    }

    public string ItemTypeToString(ItemType itemType)
    {
        if (itemType == ItemType.NoItem)
        {
            return string.Empty;
        }
        return itemType.ToString();
    }

    public string AssistantTypeToString(AssistantType assistantType)
    {
        if (assistantType == AssistantType.NoAssistant)
        {
            return string.Empty;
        }
        return assistantType.ToString();
    }

    public void SaveAllInformationToFiles()
    {
        // A manager that is not in this scene has a null (or destroyed) Instance and is skipped.
        if (MoneyAndMainFenceManager.Instance != null)
        {
            MoneyAndMainFenceManager.Instance.SaveToFile();
        }
        if (GunManager.Instance != null)
        {
            GunManager.Instance.SaveToFile();
        }
        if (ExtraItemsManager.Instance != null)
        {
            ExtraItemsManager.Instance.SaveToFile();
        }
        if (AssistantsManager.Instance != null)
        {
            AssistantsManager.Instance.SaveToFile();
        }
    }

    /// <summary>
    /// Saves with the gold the round started with, then puts the current gold back so a resumed
    /// round keeps counting.
    /// </summary>
    public void SaveInformationWithoutGainedMoney()
    {
        int currentGold = MoneyAndMainFenceManager.gold;
        MoneyAndMainFenceManager.gold = GameManager.goldOnLevelStart;
        SaveAllInformationToFiles();
        MoneyAndMainFenceManager.gold = currentGold;
    }

    public bool isPointerOverUI()
    {
        return EventSystem.current.IsPointerOverGameObject();
    }

    public bool IsInternetConnected()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
