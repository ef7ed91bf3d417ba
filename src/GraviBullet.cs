using UnityEngine;

/// <summary>
/// Travels in a straight line to the aimed point and spawns a gravity blast there; it never damages
/// anything on contact.
/// </summary>
public class GraviBullet : Bullet
{
    private GameObject exploison;

    protected override void Awake()
    {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.graviSound);
    }

    /// <summary>
    /// Replaces the base Start so power is read from the active gun when the bullet spawns.
    /// </summary>
    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
    }

    private void FixedUpdate()
    {
        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        // MoveTowards lands exactly on target once the remaining distance is below one step, so
        // this equality does fire.
        if (transform.position == target)
        {
            exploison = Instantiate(ExploisonManager.Instance.graviExploison, transform.position, Quaternion.identity);
            exploison.GetComponent<GraviExploison>().SetExploisonPower(bulletPower);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Left empty so the bullet passes through zombies and only the blast deals damage.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {

    }
}
