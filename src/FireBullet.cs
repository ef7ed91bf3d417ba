/*
 * Continuous flame stream parented to the gun's fire point. While the state is InAction and the
 * left button is held with rounds in the clip, it loops its sound, blocks ActiveGun from spawning
 * more prefabs, and turns toward the aim point. Releasing the button, an empty clip or leaving
 * InAction unblocks ActiveGun and destroys the stream. On every physics step that it overlaps a
 * zombie, it deals damage and sets that zombie on fire.
 */
using UnityEngine;

public class FireBullet : Bullet
{
    private bool isActive;
    [SerializeField]
    private float speed;

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
        // Parented so the stream moves and turns with the hand.
        transform.parent = ActiveGun.Instance.GetFirePointObject().transform;
    }

    void FixedUpdate()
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
                    audioSource.clip = SoundManager.Instance.flamethrowerSound;
                    audioSource.Play();
                }
                // ActiveGun still spends ammo on each shot but spawns nothing while this flag is
                // set.
                ActiveGun.Instance.isNewPrefabCreationBlocked = true;
                isActive = true;
            }

            target = ActiveGun.Instance.GetCurrentTarget();
            float rot_z = Mathf.Atan2(target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg;
            Quaternion rot = Quaternion.AngleAxis(rot_z, Vector3.forward);
            // Each step it turns by a fraction of the remaining gap equal to deltaTime times
            // speed; with a speed of 10 and a 0.02 s step that is 20%, so the stream trails the
            // aim.
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * speed);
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
    /// Runs on every physics step of contact, so damage builds up over time; armor cuts it to a
    /// third unless the round is pierced.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {

        if (collision.gameObject.GetComponent<Zombie>())
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();

            if (zombie.GetArmorStatus())
            {
                if (isArmorPierced)
                {
                    zombie.DecreaseHealth(bulletPower);
                    zombie.DebuffZombie(DebuffState.IsOnFire);
                }
                else
                {
                    zombie.DecreaseHealth(bulletPower / 3);
                    zombie.DebuffZombie(DebuffState.IsOnFire);
                }
            }
            else
            {
                zombie.DecreaseHealth(bulletPower);
                zombie.DebuffZombie(DebuffState.IsOnFire);
            }
        }
    }

    private void StopWeaponEmision()
    {
        isActive = false;
        ActiveGun.Instance.isNewPrefabCreationBlocked = false;
        Destroy(gameObject);
    }

    protected override void SetRotationAngle()
    {
    }
}
