using UnityEngine;

/// <summary>
/// Zombie spit on a gravity-10 parabola that hits obstacles once it has crossed the barrier's x.
/// </summary>
public class ZombieSpitBullet : Bullet
{
    [SerializeField]
    private float flyDuration;
    private bool isShooted;
    private Vector3 initialVelocity;
    private Vector3 initialPosition;
    private float timer;

    private void Awake()
    {
        initialPosition = new Vector3(transform.position.x, transform.position.y, 0);
    }

    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (!isShooted)
        {
            float targetVelocityX = (target.x - transform.position.x) / flyDuration;
            // With flyDuration=1, a start y of 0 and a target y of 1, vy=(1+5-0)/1=6, landing on
            // target after 1 s.
            float targetVelocityY = (target.y + 5 * flyDuration * flyDuration - transform.position.y) / flyDuration;
            initialVelocity = new Vector3(targetVelocityX, targetVelocityY, 0f);

            isShooted = true;
        }
        float x = initialPosition.x + initialVelocity.x * timer;
        float y = initialPosition.y + initialVelocity.y * timer - 5 * timer * timer;

        transform.position = new Vector3(x, y, 0);

        // The collider stays off until the spit has passed the barrier x, so it cannot hit
        // anything earlier on its arc.
        if (transform.position.x <= MainBarrier.Instance.transform.position.x)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        print("Collison");
        // Destroyed only on an obstacle hit; a miss keeps falling past the target.
        if (collision.gameObject.GetComponent<Obstacle>() != null)
        {
            collision.gameObject.GetComponent<Obstacle>().TakeDamage(bulletPower);
            Destroy(gameObject);
        }
    }
}
