/*
 * Freezing shot that plays its sound on creation, flies to the exact target, and there spawns a
 * freeze blast with its power before removing itself.
 */
using UnityEngine;

public class FreezeBullet : Bullet
{
    private GameObject exploison;

    protected override void Awake()
    {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.freezeSound);
    }

    /// <summary>
    /// Empty so the base Start is skipped; bulletPower stays as SetBulletPower left it.
    /// </summary>
    protected override void Start()
    {
    }

    void FixedUpdate()
    {
        bulletStep = bulletSpeed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target)
        {
            exploison = Instantiate(ExploisonManager.Instance.freezeExploison, transform.position, Quaternion.identity);
            exploison.GetComponent<FreezeExploison>().SetExploisonPower(bulletPower);
            Destroy(gameObject);
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {

    }
}
