/*
 * Single gun-hand component that aims at the mouse and fires bullets. Each frame outside
 * BetweenActions it advances the fire-rate and reload timers, marks the gun ready or refills an
 * emptied clip, then calls Shoot, which spawns the gun's bullet prefab and spends ammo. ChangeGun
 * loads level and ammo from GunManager's changeable list and base stats from
 * BaseGunsParametersList, then scales them by level. Ammo lives both in ammoAmmount and in the
 * matching list entry, and Magnum is the fallback whenever another gun runs dry.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveGun : MonoBehaviour
{
    public static ActiveGun Instance;

    private string currentGunName;
    private int gunLevel;
    private int ammoAmmount;
    /// <summary>
    /// Reference to the list entry of the gun in hand; Shoot decrements its ammo in step with
    /// ammoAmmount.
    /// </summary>
    private ChangeableGunsParams gunParametersInManager;

    private float fireRate;
    private float reloadTime;
    private bool isReadyToShoot;
    private float gunPower;
    private int clipCapacity;
    private int currentClip;
    private bool isClipEmpty;

    private Vector3 firePoint;

    [SerializeField]
    private GameObject firePointObj;

    /// <summary>
    /// Seconds since the clip emptied and since the last shot; Update compares them with reloadTime
    /// and fireRate.
    /// </summary>
    private float reloadTimer;
    private float fireRateTimer;

    /// <summary>
    /// Set by the flame stream while it exists, so Shoot keeps spending ammo without spawning
    /// another prefab.
    /// </summary>
    public bool isNewPrefabCreationBlocked;

    private bool isBlitz;
    /// <summary>
    /// While true, Update skips Shoot entirely.
    /// </summary>
    public bool isItemCatched;

    private Vector3 currentTarget;

    private GameObject bullet;
    private GameObject bulletPrefab;

    [SerializeField]
    private Transform rotationPoint;
    Animator animator;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Set before ChangeGun so that its write-back branch, which needs a previous gun other
        // than Magnum, is skipped on this first call.
        currentGunName = "Magnum";
        GunManager.Instance.ChangeGunSprite(currentGunName);
        animator = GetComponent<Animator>();
        ChangeGun("Magnum");
        isReadyToShoot = true;
        currentClip = clipCapacity;
    }

    private void Update()
    {

        // Timers and firing pause between actions.
        if (GameManager.Instance.state != GameState.BetweenActions)
        {
            fireRateTimer += Time.deltaTime;
            reloadTimer += Time.deltaTime;

            // With no ammo, return before readiness, reload or Shoot, so nothing fires; the timers
            // still grow.
            if (ammoAmmount <= 0) {
                return;
            }

            if (!isBlitz)
            {
                if (fireRateTimer >= fireRate) {
                    isReadyToShoot = true;
                }

                if (reloadTimer >= reloadTime)
                {
                    // Only an emptied clip refills; reloadTimer was reset when it emptied, so the
                    // refill comes reloadTime seconds later.
                    if (isClipEmpty) {
                        isClipEmpty = false;
                        currentClip = clipCapacity;
                        animator.SetBool("isReloading", false);
                        ReloadBarScript.Instance.DeactivateBar();
                    }
                }
            }
            else {
                // Blitz halves both waits, so a 0.5 s interval becomes 0.25 s.
                if (fireRateTimer >= fireRate / 2f) {
                    isReadyToShoot = true;
                }

                if (reloadTimer >= reloadTime / 2f) {
                    if (isClipEmpty) {
                        isClipEmpty = false;
                        currentClip = clipCapacity;
                        animator.SetBool("isReloading", false);
                        ReloadBarScript.Instance.DeactivateBar();
                    }
                }             
            }

            if (!isItemCatched) {
                Shoot();
            }
        }
    }

    public void ChangeGun(string gunName)
    {
        SetFirePoint(gunName);

        var gunParametersList = GunManager.Instance.GetActualChangeableParamsList();

        // Before switching away from a gun other than Magnum, copy its remaining ammo back into
        // its list entry.
        if (currentGunName != "Magnum" && gunName != currentGunName)
        {
            ReloadBarScript.Instance.DeactivateBar();

            foreach (ChangeableGunsParams gun in gunParametersList)
            {
                if (gun.gunName == currentGunName)
                {
                    gun.ammoAmmount = ammoAmmount;
                }
            }
        }

        // Level and ammo come from the changeable list; a name with no entry leaves the previous
        // values.
        foreach (ChangeableGunsParams gun in gunParametersList)
        {
            if (gun.gunName == gunName)
            {
                gunParametersInManager = gun;

                currentGunName = gun.gunName;
                gunLevel = gun.gunLevel;
                ammoAmmount = gun.ammoAmmount;
            }
        }

        foreach (BaseGunParameters gun in BaseGunsParametersList.Instance.GetBaseGunsParameters())
        {
            string baseGunName = UtilityManager.Instance.GunTypeToString(gun.gunType);
            if (baseGunName == gunName)
            {
                // Each level takes 10% of the base off fireRate and reloadTime and adds 15% to
                // power: AK47 at level 3 gets 0.2 - 0.06 = 0.14 s and 6.5 + 2.925 = 9.425.
                fireRate = gun.fireRate - (gun.fireRate * 0.1f * gunLevel);
                reloadTime = gun.reloadTime - (gun.reloadTime * 0.1f * gunLevel);
                gunPower = gun.gunPower + (gun.gunPower * 0.15f * gunLevel);
                clipCapacity = gun.clipCapacity;
                // The clip holds the smaller of ammo and capacity: a Magnum with 3 rounds gets 3,
                // and with 12 rounds it gets 5.
                if (ammoAmmount < clipCapacity)
                {
                    currentClip = ammoAmmount;
                }
                else
                {
                    currentClip = clipCapacity;
                }

                bulletPrefab = BulletManager.Instance.GetBulletsPrefabs(gun.gunType);
            }
        }

        // A gun with no ammo falls back to Magnum; a Magnum with no ammo stays in hand and cannot
        // fire.
        if (ammoAmmount <= 0 && gunName != "Magnum")
        {
            ChangeGun("Magnum");
        }

        // Uses currentGunName, which is Magnum after a fallback.
        GameUIManager.Instance.SetActiveAmmoCounter(currentGunName);
        GunManager.Instance.ChangeGunSprite(currentGunName);
    }

    /// <summary>
    /// Writes the in-hand ammo into the matching entry of the given list; Magnum's count is never
    /// written here.
    /// </summary>
    public void saveActiveGunAmmoAmmount(List<ChangeableGunsParams> list)
    {
        if (currentGunName != "Magnum")
        {
            foreach (ChangeableGunsParams gun in list)
            {
                if (gun.gunName == currentGunName)
                {
                    gun.ammoAmmount = ammoAmmount;
                }
            }
        }
    }

    private void Shoot() {

        if (Input.GetMouseButton(0) && !UtilityManager.Instance.isPointerOverUI()) {
            // Aim follows the held button even while the gun cannot fire, but not while the
            // pointer is over UI.
            currentTarget = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint takes its z from the camera; zeroing z puts the target on the 2D
            // play plane.
            currentTarget = new Vector3(currentTarget.x, currentTarget.y, 0f);
            RotateHand(currentTarget, rotationPoint.position);
        }

        if (Input.GetMouseButton(0) && !isClipEmpty && isReadyToShoot && !UtilityManager.Instance.isPointerOverUI())
        {
            if (!isNewPrefabCreationBlocked) {
                // The bullet is placed at the fire point, then given its target and the gun's
                // level-scaled power.
                bullet = Instantiate(bulletPrefab, firePointObj.transform.position, Quaternion.identity);
                bullet.GetComponent<Bullet>().SetTargetAndRotationAngle(currentTarget);
                bullet.GetComponent<Bullet>().SetBulletPower(gunPower);
                // Stream weapons skip the Shoot animation trigger.
                if (currentGunName != "Laser" && currentGunName != "Tesla" && currentGunName != "Flamethrower") {
                    animator.SetTrigger("Shoot");
                }
            }

            // Ammo is spent even when prefab creation is blocked.
            currentClip--;
            ammoAmmount--;
            gunParametersInManager.ammoAmmount--;
            GameUIManager.Instance.UpdateAmmoCounter();

            // Running dry saves the zero count to the static list and falls back to Magnum,
            // skipping the reload logic below.
            if (ammoAmmount <= 0) {
                saveActiveGunAmmoAmmount(GunManager.actualChangeableGunsParams);
                ChangeGun("Magnum");
                return;
            }

            if (currentClip <= 0)
            {
                // Last round of the clip: start the reload bar (halved in blitz), set isClipEmpty
                // to stop firing, and restart reloadTimer.
                animator.SetBool("isReloading", true);
                if (isBlitz) {
                    ReloadBarScript.Instance.ActivateBar(reloadTime / 2f);
                }
                else {
                    ReloadBarScript.Instance.ActivateBar(reloadTime);
                }

                SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                isClipEmpty = true;
                reloadTimer = 0f;
            }
            else {
                // Otherwise start the fire-rate cooldown; Update clears it once fireRateTimer
                // reaches fireRate.
                isReadyToShoot = false;
                fireRateTimer = 0f;
            }
        }
    }

    public float GetGunPower()
    {
        return gunPower;
    }

    public Vector3 GetFirePoint()
    {
        return firePointObj.transform.position;
    }

    public GameObject GetFirePointObject() {
        return firePointObj;
    }

    public Vector3 GetCurrentTarget()
    {
        return currentTarget;
    }

    public int GetCurrentClip() {
        return currentClip;
    }

    public int GetGunLevel() {
        return gunLevel;
    }

    public bool GetIsBlitz() {
        return isBlitz;
    }

    public void SetIsBlitz(bool isBlitz) {
        this.isBlitz = isBlitz;
    }

    public void SetAmmoAmount(int ammo)
    {
        ammoAmmount = ammo;
    }

    public int GetAmmoAmmount()
    {
        return ammoAmmount;
    }

    /// <summary>
    /// Converts the stored name back to a GunType through UtilityManager.
    /// </summary>
    public GunType GetGunName() {
        return UtilityManager.Instance.StringToGunType(currentGunName);
    }

    private void RotateHand(Vector3 targetPosition, Vector3 rotationPointPosition)
    {
        // Angle about z of the vector from rotationPoint to the target: a target up and to the
        // right at (1, 1) gives 45°.
        Vector3 targetVector = targetPosition - rotationPointPosition;
        float rotationAngle = Mathf.Atan2(targetVector.y, targetVector.x) * Mathf.Rad2Deg;
        rotationPoint.rotation = Quaternion.AngleAxis(rotationAngle, Vector3.forward);
    }

    private void SetFirePoint(string gunName) {
        // Local offsets of the fire point for each gun; a name not listed keeps the previous
        // position.
        switch (gunName) {
            case "Magnum":
                firePointObj.transform.localPosition = new Vector3(2.3f, 0.25f, 0f);
                break;
            case "Shotgun":
                firePointObj.transform.localPosition = new Vector3(2.8f, 0f, 0f);
                break;
            case "AK47":
                firePointObj.transform.localPosition = new Vector3(2.7f, -0.1f, 0f);
                break;
            case "Bazooka":
                firePointObj.transform.localPosition = new Vector3(2.15f, 0f, 0f);
                break;
            case "ATRifle":
                firePointObj.transform.localPosition = new Vector3(2.85f, 0f, 0f);
                break;
            case "Flamethrower":
                firePointObj.transform.localPosition = new Vector3(3.05f, 0f, 0f);
                break;
            case "SniperRifle":
                firePointObj.transform.localPosition = new Vector3(3.2f, 0f, 0f);
                break;
            case "FreezingGun":
                firePointObj.transform.localPosition = new Vector3(2.9f, 0f, 0f);
                break;
            case "Maxim":
                firePointObj.transform.localPosition = new Vector3(3.3f, 0f, 0f);
                break;
            case "Laser":
                firePointObj.transform.localPosition = new Vector3(2.35f, -0.05f, 0f);
                break;
            case "Tesla":
                firePointObj.transform.localPosition = new Vector3(3f, 0f, 0f);
                break;
            case "GraviGun":
                firePointObj.transform.localPosition = new Vector3(2.7f, 0.1f, 0f);
                break;
            default:
                break;
        }
    }
}
