/*
 * Rocket that flies straight to the exact click point, then spawns an explosion carrying the gun's
 * power and removes itself.
 */
using UnityEngine;

public class BazookaBullet : Bullet
{
    private GameObject exploison;

    protected override void Awake()
    {
        base.Awake();
        // Its own audio source plays the launch sound only while the WeaponSoundOff preference is
        // 0.
        if (PlayerPrefs.GetInt("WeaponSoundOff") == 0)
        {
            audioSource.PlayOneShot(SoundManager.Instance.bazookaSound);
        }
    }

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
    }

    void FixedUpdate()
    {
        bulletStep = bulletSpeed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target)
        {
            exploison = Instantiate(ExploisonManager.Instance.exploison, transform.position, Quaternion.identity);
            exploison.GetComponent<Exploison>().SetExploisonPower(bulletPower);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Left empty so nothing is hit in flight; damage comes only from the explosion.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {

    }
}
