/*
 * Holds the fixed base stats of twelve gun types, built in Awake and exposed through the Instance
 * singleton. ActiveGun.ChangeGun walks the whole list, matches each entry's gunType as a string
 * against the requested gun name, and scales the matching stats by gun level. Filling the list in
 * Awake makes it ready before any Start runs, such as ActiveGun's first ChangeGun call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseGunsParametersList : MonoBehaviour
{
    public static BaseGunsParametersList Instance;

    /// <summary>
    /// Shared, not copied: GetBaseGunsParameters returns this same list, so changes made by callers
    /// alter the base stats for later gun changes.
    /// </summary>
    List<BaseGunParameters> baseGunParametersList;

    private void Awake()
    {
        Instance = this;

        baseGunParametersList = new List<BaseGunParameters>();

        // Magnum fires every 0.5 s, two shots a second, from a five-round clip.
        BaseGunParameters magnum = new BaseGunParameters();
        magnum.gunType = GunType.Magnum;
        // fireRate is the minimum number of seconds between shots and reloadTime is the number of
        // seconds an empty clip takes to refill, as ActiveGun's timers compare them; lower is
        // faster.
        magnum.fireRate = 0.5f;
        magnum.reloadTime = 1.5f;
        // gunPower becomes each bullet's power through SetBulletPower; armored zombies take a
        // third of it from blasts and from non-piercing fire.
        magnum.gunPower = 5f;
        magnum.clipCapacity = 5;
        magnum.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        magnum.availableOnLevel = 0;
        baseGunParametersList.Add(magnum);

        BaseGunParameters shotgun = new BaseGunParameters();
        shotgun.gunType = GunType.Shotgun;
        shotgun.fireRate = 1f;
        shotgun.reloadTime = 2f;
        shotgun.gunPower = 3f;
        shotgun.clipCapacity = 10;
        shotgun.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        shotgun.availableOnLevel = 0;
        baseGunParametersList.Add(shotgun);

        BaseGunParameters ak = new BaseGunParameters();
        ak.gunType = GunType.AK47;
        // At 0.2 s the AK47 fires five rounds a second, so its 30-round clip empties in about 6 s.
        ak.fireRate = 0.2f;
        ak.reloadTime = 1.5f;
        ak.gunPower = 6.5f;
        ak.clipCapacity = 30;
        ak.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        ak.availableOnLevel = 10;
        baseGunParametersList.Add(ak);

        BaseGunParameters bazooka = new BaseGunParameters();
        bazooka.gunType = GunType.Bazooka;
        bazooka.fireRate = 1.2f;
        bazooka.reloadTime = 1.5f;
        bazooka.gunPower = 15f;
        bazooka.clipCapacity = 3;
        bazooka.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        bazooka.availableOnLevel = 15;
        baseGunParametersList.Add(bazooka);

        BaseGunParameters sniper = new BaseGunParameters();
        sniper.gunType = GunType.SniperRifle;
        sniper.fireRate = 0.8f;
        sniper.reloadTime = 1f;
        sniper.gunPower = 10f;
        sniper.clipCapacity = 10;
        sniper.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        sniper.availableOnLevel = 20;
        baseGunParametersList.Add(sniper);

        BaseGunParameters atGun = new BaseGunParameters();
        atGun.gunType = GunType.ATRifle;
        atGun.fireRate = 0.5f;
        atGun.reloadTime = 1.5f;
        atGun.gunPower = 15f;
        atGun.clipCapacity = 5;
        atGun.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        atGun.availableOnLevel = 25;
        baseGunParametersList.Add(atGun);

        BaseGunParameters flame = new BaseGunParameters();
        flame.gunType = GunType.Flamethrower;
        // Flamethrower, Laser and Tesla pair very short intervals with tiny power and 150-round
        // clips: an interval of 0.08 s gives 12.5 rounds a second, so a clip lasts about 12 s.
        flame.fireRate = 0.08f;
        flame.reloadTime = 1f;
        flame.gunPower = 0.2f;
        flame.clipCapacity = 150;
        flame.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        flame.availableOnLevel = 30;
        baseGunParametersList.Add(flame);

        BaseGunParameters freeze = new BaseGunParameters();
        freeze.gunType = GunType.FreezingGun;
        freeze.fireRate = 1f;
        freeze.reloadTime = 2f;
        freeze.gunPower = 7.5f;
        freeze.clipCapacity = 6;
        freeze.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        freeze.availableOnLevel = 35;
        baseGunParametersList.Add(freeze);

        BaseGunParameters laser = new BaseGunParameters();
        laser.gunType = GunType.Laser;
        // At 0.03 s the Laser spends at most about 33 rounds a second, emptying its clip in
        // roughly 4.5 s.
        laser.fireRate = 0.03f;
        laser.reloadTime = 1f;
        laser.gunPower = 0.12f;
        laser.clipCapacity = 150;
        laser.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        laser.availableOnLevel = 40;
        baseGunParametersList.Add(laser);

        BaseGunParameters tesla = new BaseGunParameters();
        tesla.gunType = GunType.Tesla;
        tesla.fireRate = 0.04f;
        tesla.reloadTime = 1f;
        tesla.gunPower = 0.1f;
        tesla.clipCapacity = 150;
        tesla.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        tesla.availableOnLevel = 45;
        baseGunParametersList.Add(tesla);

        BaseGunParameters grav = new BaseGunParameters();
        grav.gunType = GunType.GraviGun;
        grav.fireRate = 0.8f;
        grav.reloadTime = 1.5f;
        grav.gunPower = 10f;
        grav.clipCapacity = 5;
        grav.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        grav.availableOnLevel = 50;
        baseGunParametersList.Add(grav);

        BaseGunParameters maxim = new BaseGunParameters();
        maxim.gunType = GunType.Maxim;
        // At 0.1 s the Maxim fires up to ten rounds a second, so its 100-round clip lasts about 10
        // s.
        maxim.fireRate = 0.1f;
        maxim.reloadTime = 2f;
        maxim.gunPower = 6.5f;
        maxim.clipCapacity = 100;
        maxim.firePoint = new Vector3(-6.217f, 2.703f, 0f);
        maxim.availableOnLevel = 55;
        baseGunParametersList.Add(maxim);
    }

    public List<BaseGunParameters> GetBaseGunsParameters()
    {
        return baseGunParametersList;
    }
}

/// <summary>
/// Plain record of one gun's base stats; ActiveGun reads fireRate, reloadTime, gunPower and
/// clipCapacity from it.
/// </summary>
public class BaseGunParameters
{
    /// <summary>
    /// ActiveGun matches this after converting it to a string, so each type should appear once;
    /// with duplicates the last match wins.
    /// </summary>
    public GunType gunType;
    public float fireRate;
    public float reloadTime;
    public float gunPower;
    public int clipCapacity;
    public Vector3 firePoint;
    public int availableOnLevel;
}
