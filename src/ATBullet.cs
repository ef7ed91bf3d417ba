/*
 * Anti-tank round with the same flight and hit-spark cycle as the rifle round, played with the AT
 * rifle sound.
 */
using UnityEngine;

public class ATBullet : Bullet
{
    protected override void Awake() {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.ATRifleSound);
    }

    protected override void Start() {
        base.Start();
        // Set after base.Start, so it overrides any value the base sets there; marks the round
        // armor piercing.
        isArmorPierced = true;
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
}
