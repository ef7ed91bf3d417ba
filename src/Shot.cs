using UnityEngine;

/// <summary>
/// A single pellet of a shotgun spread that hits only at its landing point, the same way
/// MagnumBullet does.
/// </summary>
public class Shot : Bullet
{
    /// <summary>
    /// Power is read in Awake, before the spawner's SetTargetAndRotationAngle call.
    /// </summary>
    private void Awake()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
    }

    /// <summary>
    /// The collider is forced off at start so pellets cannot hit anything on their way to the
    /// landing point.
    /// </summary>
    protected override void Start()
    {
        GetComponent<CircleCollider2D>().enabled = false;
    }

    private void FixedUpdate()
    {
        if (GetComponent<CircleCollider2D>().enabled)
        {
            Instantiate(BulletManager.Instance.GetSpark(), transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target)
        {
            GetComponent<CircleCollider2D>().enabled = true;
        }
        
    }
}
