/*
 * Maps each assistant type to a sprite assigned in the inspector and writes it onto the Image of a
 * given slot object, with a default sprite as the fallback. Other scripts reach it through the
 * static Instance set in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssistantSlotImages : MonoBehaviour
{
    public static AssistantSlotImages Instance;

    [SerializeField]
    private Sprite shmeiser;
    [SerializeField]
    private Sprite freeze;
    [SerializeField]
    private Sprite grenade;
    [SerializeField]
    private Sprite antiAir;
    [SerializeField]
    private Sprite defaultButton;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Calls GetComponent on each use, so the slot object must carry an Image, or the assignment
    /// throws. Any assistant type without its own case gets the default button sprite.
    /// </summary>
    public void SetSlotPictire(GameObject assistantSlot, AssistantType assistantType)
    {
        switch (assistantType)
        {
            case AssistantType.Shmeiser:
                assistantSlot.GetComponent<Image>().sprite = shmeiser;
                break;
            case AssistantType.Freeze:
                assistantSlot.GetComponent<Image>().sprite = freeze;
                break;
            case AssistantType.Grenade:
                assistantSlot.GetComponent<Image>().sprite = grenade;
                break;
            case AssistantType.AntiAir:
                assistantSlot.GetComponent<Image>().sprite = antiAir;
                break;
            default:
                assistantSlot.GetComponent<Image>().sprite = defaultButton;
                break;
        }
    }
    public void SetDefaulButton(GameObject assistantSlot)
    {
        assistantSlot.GetComponent<Image>().sprite = defaultButton;
    }
}
