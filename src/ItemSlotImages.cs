/*
 * Paints the sprite for an item type onto a slot's Image, falling back to a default button sprite,
 * and is reached through the static Instance set in Awake. The ten item sprites are public fields
 * that other scripts can read directly, while the default sprite stays private.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotImages : MonoBehaviour
{
    public static ItemSlotImages Instance;

    public Sprite blitz;
    public Sprite repair;
    public Sprite napalm;
    public Sprite mine;
    public Sprite fence;
    public Sprite electricFence;
    public Sprite monkeyFighter;
    public Sprite kamikaze;
    public Sprite airStrike;
    public Sprite spikes;
    [SerializeField]
    private Sprite defaultButton;

    void Awake()
    {
        // Reassigned on every Awake, so the last instance to wake is the one others reach.
        Instance = this;
    }

    /// <summary>
    /// The slot must have an Image component. Any ItemType value outside the ten cases shows the
    /// default sprite, the same result SetDefaulButton gives.
    /// </summary>
    public void SetSlotPictire(GameObject itemSlot, ItemType itemType)
    {
        switch (itemType)
        {
            case ItemType.Blitz:
                itemSlot.GetComponent<Image>().sprite = blitz;
                break;
            case ItemType.Repair:
                itemSlot.GetComponent<Image>().sprite = repair;
                break;
            case ItemType.Napalm:
                itemSlot.GetComponent<Image>().sprite = napalm;
                break;
            case ItemType.Mine:
                itemSlot.GetComponent<Image>().sprite = mine;
                break;
            case ItemType.Fence:
                itemSlot.GetComponent<Image>().sprite = fence;
                break;
            case ItemType.ElectricFence:
                itemSlot.GetComponent<Image>().sprite = electricFence;
                break;
            case ItemType.MonkeyFighter:
                itemSlot.GetComponent<Image>().sprite = monkeyFighter;
                break;
            case ItemType.Kamikaze:
                itemSlot.GetComponent<Image>().sprite = kamikaze;
                break;
            case ItemType.AirStrike:
                itemSlot.GetComponent<Image>().sprite = airStrike;
                break;
            case ItemType.Spikes:
                itemSlot.GetComponent<Image>().sprite = spikes;
                break;
            default:
                itemSlot.GetComponent<Image>().sprite = defaultButton;
                break;
        }
    }
    /// <summary>
    /// Clears a slot back to the empty look whatever item it showed.
    /// </summary>
    public void SetDefaulButton(GameObject itemSlot)
    {
        itemSlot.GetComponent<Image>().sprite = defaultButton;
    }
}
