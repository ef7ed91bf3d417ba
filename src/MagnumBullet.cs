using UnityEngine;

/// <summary>
/// Flies to the target and then fires a one-frame hit: the collider is enabled on arrival and the
/// bullet is destroyed with a spark on the next physics step.
/// </summary>
public class MagnumBullet : Bullet
{
    protected override void Awake()
    {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.magnumSound);
    }

    private void FixedUpdate()
    {
        // One FixedUpdate after arrival the trigger has had its physics pass, so the bullet is
        // removed after at most one hit step.
        if (GetComponent<BoxCollider2D>().enabled)
        {
            Instantiate(BulletManager.Instance.GetSpark(), transform.position, Quaternion.identity);
            Destroy(gameObject);
        }

        // Also runs in the frame the bullet is destroyed, because Destroy only takes effect at the
        // end of the frame.
        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
