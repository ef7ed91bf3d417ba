using UnityEngine;

/// <summary>
/// Continuous beam that lasts while the left button is held: this object is the moving beam end and
/// the laser prefab draws the line to it from the fire point.
/// </summary>
public class LaserBullet : Bullet
{
    [SerializeField]
    private float speed;
    private bool isActive;
    [SerializeField]
    private GameObject laserPrefab;
    private GameObject laser;

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
    }

    void FixedUpdate()
    {
        // Any state other than InAction (for example pause) tears the beam down at once.
        if(GameManager.Instance.state != GameState.InAction)
        {
            StopWeaponEmision();
            return;
        }

        if (Input.GetMouseButton(0))
        {
            // An empty clip destroys the bullet, but the rest of this frame still runs on the
            // destroyed object.
            if (ActiveGun.Instance.GetCurrentClip() <= 0)
            {
                StopWeaponEmision();
            }

            // isActive makes the beam and its looped sound get created only once per trigger hold.
            if (!isActive && ActiveGun.Instance.GetCurrentClip() > 0)
            {
                if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
                {
                    audioSource.loop = true;
                    audioSource.clip = SoundManager.Instance.laserSound;
                    audioSource.Play();
                }
                laser = Instantiate(laserPrefab, ActiveGun.Instance.GetFirePoint(), Quaternion.identity);
                laser.GetComponent<TwoDLaserPack.LineBasedLaser>().targetGo = gameObject;
                laser.transform.parent = ActiveGun.Instance.GetFirePointObject().transform;
                laser.GetComponent<TwoDLaserPack.LineBasedLaser>().sortOrder = 600;
                // Blocks the gun from spawning another bullet while this beam exists;
                // StopWeaponEmision clears it.
                ActiveGun.Instance.isNewPrefabCreationBlocked = true;
                isActive = true;
            }
            target = ActiveGun.Instance.GetCurrentTarget();
            // Jitters the aim by up to ±0.2 on each axis, and the Lerp below smooths the end
            // toward it so the beam wavers.
            target = new Vector3(target.x + UnityEngine.Random.Range(-0.2f, 0.2f), target.y + UnityEngine.Random.Range(-0.2f, 0.2f), target.z);
            transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * speed);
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
    /// Damage is applied on every physics step of contact, so bulletPower is damage per step rather
    /// than per shot.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();
            if (zombie.GetArmorStatus())
            {
                // Armour-piercing bullets ignore armour; otherwise an armoured zombie takes a
                // third.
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
    }

    /// <summary>
    /// The only exit path; it must release the spawn block or the gun cannot fire again.
    /// </summary>
    private void StopWeaponEmision()
    {
        isActive = false;
        ActiveGun.Instance.isNewPrefabCreationBlocked = false;
        Destroy(laser);
        Destroy(gameObject);
    }

    /// <summary>
    /// Empty so the beam end keeps its default rotation.
    /// </summary>
    protected override void SetRotationAngle()
    {
        
    }
}
