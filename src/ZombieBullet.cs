using UnityEngine;

/// <summary>
/// Zombie shot that flies to the target and hits obstacles on a one-frame trigger, like
/// MagnumBullet.
/// </summary>
public class ZombieBullet : Bullet
{
    private void FixedUpdate()
    {
        // Destroys one step after the collider is enabled, giving the trigger a single physics
        // pass.
        if (GetComponent<BoxCollider2D>().enabled)
        {
            Destroy(gameObject);
        }

        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Only obstacles take damage; zombies and other colliders are ignored.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Obstacle>() != null)
        {
            collision.gameObject.GetComponent<Obstacle>().TakeDamage(bulletPower);
        }
    }
}
