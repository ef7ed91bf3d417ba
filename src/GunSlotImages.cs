/*
 * Holds one sprite per gun type plus a default, all assigned in the inspector, and paints the
 * matching one onto a gun slot's Image. A static Instance set in Awake lets other scripts call it
 * without a reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSlotImages : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so if a scene has more than one instance, the last to wake is the one
    /// others reach.
    /// </summary>
    public static GunSlotImages Instance;

    [SerializeField]
    private Sprite magnumSprite;
    [SerializeField]
    private Sprite shotgunSprite;
    [SerializeField]
    private Sprite ak47Sprite;
    [SerializeField]
    private Sprite bazookaSprite;
    [SerializeField]
    private Sprite ATRifleSprite;
    [SerializeField]
    private Sprite sniperRifleSprite;
    [SerializeField]
    private Sprite flamethrowerSprite;
    [SerializeField]
    private Sprite freezeGunSprite;
    [SerializeField]
    private Sprite teslaSprite;
    [SerializeField]
    private Sprite laserSprite;
    [SerializeField]
    private Sprite maximSprite;
    [SerializeField]
    private Sprite graviGunSprite;
    /// <summary>
    /// The shared fallback, used both by SetDefaulButton and by the default case of SetSlotPictire,
    /// so an empty slot and an unrecognised type look the same.
    /// </summary>
    [SerializeField]
    private Sprite defaultButton;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Looks up the slot's Image on every call, so the slot object must have one. Any GunType value
    /// not among the twelve cases gets the default button sprite.
    /// </summary>
    public void SetSlotPictire(GameObject gunSlot, GunType gunType)
    {
        switch (gunType)
        {
            case GunType.Magnum:
                gunSlot.GetComponent<Image>().sprite = magnumSprite;
                break;
            case GunType.Shotgun:
                gunSlot.GetComponent<Image>().sprite = shotgunSprite;
                break;
            case GunType.AK47:
                gunSlot.GetComponent<Image>().sprite = ak47Sprite;
                break;
            case GunType.Bazooka:
                gunSlot.GetComponent<Image>().sprite = bazookaSprite;
                break;
            case GunType.ATRifle:
                gunSlot.GetComponent<Image>().sprite = ATRifleSprite;
                break;
            case GunType.SniperRifle:
                gunSlot.GetComponent<Image>().sprite = sniperRifleSprite;
                break;
            case GunType.Flamethrower:
                gunSlot.GetComponent<Image>().sprite = flamethrowerSprite;
                break;
            case GunType.FreezingGun:
                gunSlot.GetComponent<Image>().sprite = freezeGunSprite;
                break;
            case GunType.Tesla:
                gunSlot.GetComponent<Image>().sprite = teslaSprite;
                break;
            case GunType.Laser:
                gunSlot.GetComponent<Image>().sprite = laserSprite;
                break;
            case GunType.Maxim:
                gunSlot.GetComponent<Image>().sprite = maximSprite;
                break;
            case GunType.GraviGun:
                gunSlot.GetComponent<Image>().sprite = graviGunSprite;
                break;
            default:
                gunSlot.GetComponent<Image>().sprite = defaultButton;
                break;
        }
    }

    /// <summary>
    /// Resets a slot to the default sprite whatever gun it showed.
    /// </summary>
    public void SetDefaulButton(GameObject gunSlot)
    {
        gunSlot.GetComponent<Image>().sprite = defaultButton;
    }
}
