using UnityEngine;

/// <summary>
/// Flies in a fixed direction past the target and hits every collider it crosses until it leaves
/// the screen.
/// </summary>
public class SniperBullet : Bullet
{
    private Vector3 normalizedDirection;
    private bool isDirectionSet;

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.sniperRifleSound);
    }

    private void FixedUpdate()
    {
        // The direction is taken once, on the first physics step, after the target has been set.
        if (!isDirectionSet)
        {
            normalizedDirection = (target - transform.position).normalized;
            isDirectionSet = true;
        }

        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position += (normalizedDirection * bulletStep);
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        // A spark is spawned for any trigger contact, zombie or not.
        Instantiate(BulletManager.Instance.GetSpark(), transform.position, Quaternion.identity);

        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();

            if (zombie.GetArmorStatus())
            {
                // Armour-piercing ignores armour; otherwise an armoured zombie takes a third.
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

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
