/*
 * Rifle round that plays the AK47 sound when created and flies toward a scattered aim point each
 * physics step; on arrival it switches its collider on, and on the step after it leaves a spark
 * and removes itself.
 */
using UnityEngine;

public class AK47Bullet : Bullet
{
    protected override void Awake() {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.ak47Sound);
    }

    void FixedUpdate() {
        if (GetComponent<BoxCollider2D>().enabled == true) {
            Instantiate(BulletManager.Instance.GetSpark(), transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        bulletStep = bulletSpeed * Time.deltaTime;

        transform.position = Vector3.MoveTowards(transform.position, target, bulletStep);

        if (transform.position == target) {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    public override void SetTargetAndRotationAngle(Vector3 target)
    {
        base.SetTargetAndRotationAngle(target);
        // Scatter is up to 1.5 units on each axis around the clicked point.
        this.target = new Vector3(target.x + Random.Range(-1.5f, 1.5f), target.y + Random.Range(-1.5f, 1.5f), target.z);
    }
}
