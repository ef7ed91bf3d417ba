/*
 * Maps an assistant name to its assigned prefab so other code can instantiate the right assistant;
 * the static Instance is set in Awake, so lookups have to come after it.
 */
using UnityEngine;
//This class is used to instantiate proper assistant prefab object when game starts
public class AssistantsPrefabHolder : MonoBehaviour
{
    public static AssistantsPrefabHolder Instance;

    [SerializeField]
    private GameObject shmeiserAssistant;
    [SerializeField]
    private GameObject grenadeAssistant;
    [SerializeField]
    private GameObject freezeAssistant;
    [SerializeField]
    private GameObject antiAirAssistant;

    private void Awake()
    {
        Instance = this;
    }

    public GameObject GetAssistantPrefab(string assistantName)
    {
        switch (assistantName)
        {
            case "Shmeiser":
                return shmeiserAssistant;
            case "Freeze":
                return freezeAssistant;
            case "Grenade":
                return grenadeAssistant;
            case "AntiAir":
                return antiAirAssistant;
            // Any unlisted name, including a case mismatch, returns null, so callers must check
            // before instantiating.
            default:
                return null;
        }
    }
}
