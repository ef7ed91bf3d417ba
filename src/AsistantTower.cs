/*
 * Drives one assistant turret each frame: it loads its stats from the AssistantsManager entry
 * picked by assistantType, asks TargetController for a ground or flying target, turns its gun
 * toward it and spawns bullets. Two timers gate firing: fireRateTimer spaces shots within a clip
 * and reloadTimer refills an emptied clip. Nothing advances while the game is paused.
 */
using UnityEngine;

//This class takes care of assistants actions like Shooting, Finding targets and Following targets
public class AsistantTower : MonoBehaviour
{
    public GameObject bulletPrefab;

    [SerializeField]
    private Transform firePointObj;
    [SerializeField]
    private Transform handsWithGunRotationPoint;

    public bool isAntiAir;
    public int assistantType;

    private GameObject target;
    private GameObject bullet;

    private Assistant assistant;

    private int assistantLevel;

    private bool isNewPrefabCreationBlocked = false;

    private float fireRate;
    private float fireRateTimer;
    private bool isReadyToShoot;

    private float reloadTime;
    private float reloadTimer;
    private float gunPower;

    private int clipCapacity;
    private int currentClip;
    private bool isClipEmpty;

    private int ammoAmount;

    private Vector3 firePoint;

    private string gunName;

    void Awake()
    {
        
    }

    // Start is called before the first frame update
    void Start()
    {
        // Must run before currentClip is filled below, since it sets clipCapacity from the
        // Assistant entry.
        SetTowerValues(assistantType);

        print("NAME = " + gunName);

        isReadyToShoot = true;
        currentClip = clipCapacity;
    }

    // Update is called once per frame
    void Update()
    {
        // While paused, neither timer advances and no targeting or shooting happens.
        if(GameManager.Instance.state != GameState.Pause)
        {
            // Timers update before Shoot in the same frame, so a shot can go out on the frame the
            // cooldown expires.
            CheckFireRateAndReload();

            // Unity's overloaded null check also holds for a destroyed target, so a killed enemy
            // makes the tower search again on the next frame.
            if (target == null)
            {
                SetTarget();
            }
            else
            {
                FollowTarget();
                Shoot();
            }
        }    
    }

    public virtual void Shoot()
    {
        //If there are no ammo left assistant stops shoting
        if (assistant.ammoAmmount <= 0) { return; }

        // A shot needs a loaded clip and an elapsed fire-rate cooldown; otherwise the call does
        // nothing.
        if (!isClipEmpty && isReadyToShoot)
        {
            if(!isNewPrefabCreationBlocked)
            {
                bullet = Instantiate(bulletPrefab, firePointObj.position, Quaternion.identity);
                // The bullet gets the target's position at fire time, not a reference to the
                // target.
                bullet.GetComponent<Bullet>().SetTargetAndRotationAngle(target.transform.position);
                bullet.GetComponent<Bullet>().SetBulletPower(gunPower);
            }

            currentClip--;
            assistant.ammoAmmount--;


            // On the last round the method returns before the cooldown reset below, so
            // isReadyToShoot stays true and the first shot after reload is not delayed by
            // fireRate.
            if (currentClip <= 0)
            {
                isClipEmpty = true;
                // Reload time counts from here; reloadTimer otherwise keeps growing between
                // reloads and only matters while isClipEmpty is set.
                reloadTimer = 0;
                return;
            }

            isReadyToShoot = false;
            fireRateTimer = 0;
        }
    }

    public void FollowTarget()
    {
        Vector3 difference = target.transform.position - firePointObj.position;
        // Angle in degrees from the fire point to the target around the z axis, e.g. a target
        // straight above gives 90.
        float rotationOfHands = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;

        if(gunName != "Grenade")
        {
            handsWithGunRotationPoint.rotation = Quaternion.AngleAxis(rotationOfHands, Vector3.forward);
        }
        else
        {
            // For the Grenade gun the angle is mirrored, e.g. 30 becomes -30.
            handsWithGunRotationPoint.rotation = Quaternion.AngleAxis(-rotationOfHands, Vector3.forward);
        }
        
    }

    private void SetTowerValues(int type)
    {
        // assistantType is used as an index into the manager's list, so it must be within that
        // list's range.
        assistant = AssistantsManager.Instance.GetAssistantsList()[type];

        assistantLevel = assistant.assistantLevel;

        // Each level cuts fire rate and reload time by 10% of the base and raises power by 15% of
        // the base; e.g. a base fireRate of 1.0 s at level 3 gives 0.7 s, and a base power of 20
        // at level 2 gives 26.
        fireRate = assistant.fireRate - (assistant.fireRate * 0.1f * assistantLevel);
        reloadTime = assistant.reloadTime - (assistant.reloadTime * 0.1f * assistantLevel);
        gunPower = assistant.gunPower + (assistant.gunPower * 0.15f * assistantLevel);
        
        clipCapacity = assistant.clipCapacity;

        firePoint = assistant.firePoint;

        gunName = assistant.gunName;

        ammoAmount = assistant.ammoAmmount;
    }

    private void SetTarget()
    {
        if (!isAntiAir)
        {
            // isAntiAir alone decides which kind of enemy this tower looks for.
            target = TargetController.Instance.FindGroundTarget();
        }
        else
        {
            target = TargetController.Instance.FindFlyingTarget();
        }
    }

    private void CheckFireRateAndReload()
    {
        fireRateTimer += Time.deltaTime;
        reloadTimer += Time.deltaTime;

        if (fireRateTimer >= fireRate)
        {
            isReadyToShoot = true;
        }

        // The refill happens only once the clip is empty and reloadTime has passed since the last
        // round was fired.
        if (reloadTimer >= reloadTime && isClipEmpty)
        {
            isClipEmpty = false;
            currentClip = clipCapacity;
        }
    }
}
