/*
 * Swaps the bullet icon on this object's Image to the sprite set in the inspector for the selected
 * GunType. Awake sets the singleton Instance so other scripts can call ChangeBulletImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class BulletImageChanger : MonoBehaviour
{
    /// <summary>
    /// Refers to the most recently awakened instance.
    /// </summary>
    public static BulletImageChanger Instance;
    private Image image;
    [SerializeField] private Sprite magnumBullet;
    [SerializeField] private Sprite shotgunBullet;
    [SerializeField] private Sprite ak47Bullet;
    [SerializeField] private Sprite bazookaBullet;
    [SerializeField] private Sprite ATRifleBullet;
    [SerializeField] private Sprite flamethrowerBullet;
    [SerializeField] private Sprite sniperBullet;
    [SerializeField] private Sprite freezeBullet;
    [SerializeField] private Sprite maximBullet;
    [SerializeField] private Sprite laserBullet;
    [SerializeField] private Sprite teslaBullet;
    [SerializeField] private Sprite graviBullet;


    private void Awake()
    {
        image = GetComponent<Image>();
        Instance = this;
    }

    /// <summary>
    /// Each of the twelve listed types maps to its own sprite. A GunType value not listed leaves
    /// the current sprite unchanged.
    /// </summary>
    public void ChangeBulletImage(GunType type)
    {
        switch(type)
        {
            case GunType.Magnum:
                image.sprite = magnumBullet;
                break;
            case GunType.Shotgun:
                image.sprite = shotgunBullet;
                break;
            case GunType.AK47:
                image.sprite = ak47Bullet;
                break;
            case GunType.Bazooka:
                image.sprite = bazookaBullet;
                break;
            case GunType.ATRifle:
                image.sprite = ATRifleBullet;
                break;
            case GunType.Flamethrower:
                image.sprite = flamethrowerBullet;
                break;
            case GunType.SniperRifle:
                image.sprite = sniperBullet;
                break;
            case GunType.FreezingGun:
                image.sprite = freezeBullet;
                break;
            case GunType.Maxim:
                image.sprite = maximBullet;
                break;
            case GunType.Laser:
                image.sprite = laserBullet;
                break;
            case GunType.Tesla:
                image.sprite = teslaBullet;
                break;
            case GunType.GraviGun:
                image.sprite = graviBullet;
                break;
        }
    }
}
