/*
 * Hands out bullet and spark prefabs that are assigned in the inspector, keyed by gun type. Each
 * bullet lookup also tells BulletImageChanger to switch to that gun type's image. Requesting a
 * prefab therefore also updates the shown bullet image.
 */
using UnityEngine;

public class BulletManager : MonoBehaviour {

    public static BulletManager Instance;

    [SerializeField]
    GameObject magnumBullet;

    [SerializeField]
    GameObject shotgunTrigger;

    [SerializeField]
    GameObject AK47Bullet;

    [SerializeField]
    GameObject bazookaBullet;

    [SerializeField]
    GameObject ATBullet;

    [SerializeField]
    GameObject fireBullet;

    [SerializeField]
    GameObject sniperBullet;

    [SerializeField]
    GameObject freezeBullet;

    [SerializeField]
    GameObject maximBullet;

    [SerializeField]
    GameObject laserBullet;

    [SerializeField]
    GameObject teslaBullet;

    [SerializeField]
    GameObject graviBullet;

    [SerializeField]
    GameObject sparkPrefab;
    // Use this for initialization
    void Awake () {
        Instance = this;
    }

    public GameObject GetBulletsPrefabs(GunType gunType)
    {
        GameObject bullet = null;

        // The image changes before the switch, whether or not a prefab is found.
        BulletImageChanger.Instance.ChangeBulletImage(gunType);

        // A gun type with no case here leaves bullet null, so the caller gets null back. Shotgun
        // returns a trigger object rather than a bullet.
        switch (gunType)
        {
            case GunType.Magnum:
                bullet = magnumBullet;
                break;

            case GunType.Shotgun:
                bullet = shotgunTrigger;
                break;

            case GunType.AK47:
                bullet = AK47Bullet;
                break;

            case GunType.Bazooka:
                bullet = bazookaBullet;
                break;

            case GunType.ATRifle:
                bullet = ATBullet;
                break;
            case GunType.Flamethrower:
                bullet = fireBullet;
                break;

            case GunType.SniperRifle:
                bullet = sniperBullet;
                break;

            case GunType.FreezingGun:
                bullet = freezeBullet;
                break;

            case GunType.Maxim:
                bullet = maximBullet;
                break;

            case GunType.Laser:
                bullet = laserBullet;
                break;

            case GunType.Tesla:
                bullet = teslaBullet;
                break;

            case GunType.GraviGun:
                bullet = graviBullet;
                break;

        }

        return bullet;
    }

    /// <summary>
    /// Returns one shared spark prefab, the same for every gun type.
    /// </summary>
    public GameObject GetSpark()
    {
        return sparkPrefab;
    }  
}
