using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Held-trigger chain lightning: a main bolt runs from the fire point to this object, and extra
/// bolts run to up to gunLevel+2 zombies within radius 3 of the aim.
/// </summary>
public class TeslaBullet : Bullet
{
    [SerializeField]
    private float speed;
    private bool isActive;
    [SerializeField]
    private GameObject lightningPrefab;
    private GameObject lightning;
    private List<GameObject> activeLightnings;
    private List<Zombie> catchedZombieList;
    private int maxQuantityOfActiveLightings;
    private int currentQuantityOfActiveLightings;

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
        catchedZombieList = new List<Zombie>();
        activeLightnings = new List<GameObject>();
        // At gun level 1 three zombies can be chained at once.
        maxQuantityOfActiveLightings = ActiveGun.Instance.GetGunLevel() + 2;
        // Parenting to the fire point makes the object follow the gun between aim updates.
        transform.parent = ActiveGun.Instance.GetFirePointObject().transform;
    }

    private void FixedUpdate()
    {
        if (GameManager.Instance.state != GameState.InAction)
        {
            StopWeaponEmision();
            return;
        }

        if (Input.GetMouseButton(0))
        {
            if (ActiveGun.Instance.GetCurrentClip() <= 0)
            {
                StopWeaponEmision();
            }

            if (!isActive && ActiveGun.Instance.GetCurrentClip() > 0)
            {
                if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
                {
                    audioSource.loop = true;
                    audioSource.clip = SoundManager.Instance.teslaSound;
                    audioSource.Play();
                }

                lightning = Instantiate(lightningPrefab, ActiveGun.Instance.GetFirePoint(), Quaternion.identity);
                lightning.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>().LightningPath.Add(ActiveGun.Instance.GetFirePointObject());
                lightning.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>().LightningPath.Add(gameObject);
                ActiveGun.Instance.isNewPrefabCreationBlocked = true;
                isActive = true;
            }

            target = ActiveGun.Instance.GetCurrentTarget();
            // Jitters the aim by ±0.2; z is pushed by 3 for the bolt's depth.
            target = new Vector3(target.x + UnityEngine.Random.Range(-0.2f, 0.2f), target.y + UnityEngine.Random.Range(-0.2f, 0.2f), target.z + 3);
            // Path index 1 is the bolt's far end; it is re-pointed at this object every frame.
            lightning.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>().LightningPath[1] = gameObject;
            transform.position = target;

            // Catching runs before hitting, so a newly caught zombie takes damage in the same
            // step.
            CatchZombie();
            HitZombie();
        }
        else
        {
            StopWeaponEmision();
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        
    }

    /// <summary>
    /// Deals per-step damage to every caught zombie and drops the entries of dead ones along with
    /// their bolts.
    /// </summary>
    private void HitZombie()
    {
        for (int i = 0; i < catchedZombieList.Count; i++)
        {
            Zombie zombie = catchedZombieList[i];
            if (zombie != null)
            {
                if (zombie.GetArmorStatus())
                {
                    if (isArmorPierced)
                    {
                        zombie.DecreaseHealth(bulletPower);
                    }
                    else
                    {
                        zombie.DecreaseHealth(bulletPower / 3);
                    }
                }
                else
                {
                    zombie.DecreaseHealth(bulletPower);
                }
            }
            else
            {
                currentQuantityOfActiveLightings--;
                catchedZombieList.RemoveAt(i);
                Destroy(activeLightnings[i]);
                activeLightnings.RemoveAt(i);

                // Keeps the count from going below zero.
                if (currentQuantityOfActiveLightings < 0)
                {
                    currentQuantityOfActiveLightings = 0;
                }
            }
        }
    }

    /// <summary>
    /// The only exit path; it must clear the spawn block and destroy the chained bolts as well as
    /// the main bolt.
    /// </summary>
    private void StopWeaponEmision()
    {
        isActive = false;
        ActiveGun.Instance.isNewPrefabCreationBlocked = false;
        foreach(GameObject activeLightning in activeLightnings)
        {
            Destroy(activeLightning);
        }
        Destroy(lightning);
        Destroy(gameObject);
    }

    /// <summary>
    /// Bolt path runs from this object to the zombie; a free null slot is reused so bolt slots keep
    /// lining up with catchedZombieList.
    /// </summary>
    private void AddNewLightning(Zombie targetedZombie)
    {
        GameObject newLightning = Instantiate(lightningPrefab, transform.position, Quaternion.identity);
        newLightning.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>().LightningPath.Add(gameObject);
        newLightning.GetComponent<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>().LightningPath.Add(targetedZombie.gameObject);

        for (int i = 0; i < activeLightnings.Count; i++)
        {
            if (activeLightnings[i] == null)
            {
                activeLightnings[i] = newLightning;
                currentQuantityOfActiveLightings++;
                return; 
            }
        }

        activeLightnings.Add(newLightning);
        currentQuantityOfActiveLightings++;
    }

    /// <summary>
    /// Only runs while there is room for another bolt; the room is checked once per call, not once
    /// per zombie added.
    /// </summary>
    private void CatchZombie()
    {
        if (currentQuantityOfActiveLightings < maxQuantityOfActiveLightings)
        {
            // The radius is fixed at 3 world units around the jittered aim.
            Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(target.x, target.y), 3f);
            foreach (Collider2D collider in colliders)
            {
                if (collider.gameObject.GetComponent<Zombie>() != null)
                {
                    Zombie lightningTarget = collider.gameObject.GetComponent<Zombie>();
                    if (catchedZombieList.Count == 0)
                    {
                        catchedZombieList.Add(lightningTarget);
                        AddNewLightning(lightningTarget);
                    }
                    else
                    {
                        int index = -1;
                        for (int i = 0; i < catchedZombieList.Count; i++)
                        {
                            Zombie zombie = catchedZombieList[i];
                            if (lightningTarget == zombie)
                            {
                                // One already-caught zombie in the overlap ends the whole scan for
                                // this step.
                                return;
                            }
                            // The first null slot is kept for the new zombie; with none, it is
                            // appended once every entry has been compared.
                            if(zombie == null && index == -1)
                            {
                                index = i; 
                            }
                        }
                        if (index == -1)
                        {
                            catchedZombieList.Add(lightningTarget);
                            AddNewLightning(lightningTarget);
                            return;
                        }
                        catchedZombieList[index] = lightningTarget;
                        AddNewLightning(lightningTarget);
                    }
                }
            }
        }
    }

    protected override void SetRotationAngle()
    {

    }
}
