/*
 * Represents a projectile that turns to face a target point and damages a Zombie it touches before
 * destroying itself. Callers set the target through SetTargetAndRotationAngle and the damage
 * through SetBulletPower. Start disables any BoxCollider2D, so no hits register until it is
 * enabled again.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Bullet : MonoBehaviour
{
    public float bulletSpeed;

    protected float bulletPower;
    protected bool isArmorPierced;
    protected Vector3 target;
    protected float bulletStep;
    protected AudioSource audioSource;

    protected virtual void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    protected virtual void Start()
    {
        if (GetComponent<BoxCollider2D>() != null)
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            Debug.Log("No BoxCollider2D attached");
        }
    }

    public virtual void SetTargetAndRotationAngle(Vector3 target)
    {
        this.target = target;
        SetRotationAngle();
    }

    public virtual void SetBulletPower(float gunPower)
    {
        bulletPower = gunPower;
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // A spark spawns on every trigger contact, but only a Zombie hit destroys the bullet.
        Instantiate(BulletManager.Instance.GetSpark(), transform.position, Quaternion.identity);
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie hitZombie = collision.gameObject.GetComponent<Zombie>();
            if (hitZombie.GetArmorStatus())
            {
                if (isArmorPierced)
                {
                    hitZombie.DecreaseHealth(bulletPower);
                }
                else
                {
                    // An armored zombie hit without armor piercing takes a third of the damage, so
                    // a power of 30 deals 10.
                    hitZombie.DecreaseHealth(bulletPower / 3);
                }
            }
            else
            {
                hitZombie.DecreaseHealth(bulletPower);
            }
            Destroy(gameObject);
        }
    }

    protected virtual void SetRotationAngle()
    {
        Vector3 direction = target - transform.position;
        // Atan2 measures the angle from the +x axis, so a direction of (0,1) gives 90 degrees and
        // the bullet's right side points at the target.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
