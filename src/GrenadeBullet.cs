using UnityEngine;

/// <summary>
/// Flies on a parabola with gravity 10 (the 5·t² term), reaching the target x in about flyDuration
/// seconds, then explodes.
/// </summary>
public class GrenadeBullet : Bullet
{
    [SerializeField]
    private float flyDuration;
    private GameObject exploison;
    private bool isShooted;
    private Vector3 initialVelocity;
    private Vector3 initialPosition;
    private float timer;

    /// <summary>
    /// Captures the spawn point as the origin of the parabola; z is flattened to 0.
    /// </summary>
    private void Awake()
    {
        initialPosition = new Vector3(transform.position.x, transform.position.y, 0);
    }

    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (!isShooted)
        {
            // Solves y(T)=target.y for start velocity, so with T=1, a start y of 0 and a target y
            // of 2, vy=(2+5-0)/1=7.
            float targetVelocityX = (target.x - transform.position.x) / flyDuration;
            float targetVelocityY = (target.y + 5 * flyDuration * flyDuration - transform.position.y) / flyDuration;
            initialVelocity = new Vector3(targetVelocityX, targetVelocityY, 0f);

            isShooted = true;
        }
        float x = initialPosition.x + initialVelocity.x * timer;
        float y = initialPosition.y + initialVelocity.y * timer - 5 * timer * timer;

        transform.position = new Vector3(x, y, 0);
        transform.Rotate(0, 0, Time.deltaTime * 100);

        // The burst is triggered by reaching the target x, not the exact point, so a target to the
        // left of the spawn explodes on the first frame.
        if (transform.position.x >= target.x)
        {
            exploison = Instantiate(ExploisonManager.Instance.exploison, transform.position, Quaternion.identity);
            exploison.GetComponent<Exploison>().SetExploisonPower(bulletPower);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Empty so the grenade flies through zombies and only the explosion deals damage.
    /// </summary>
    protected override void OnTriggerEnter2D(Collider2D collision)
    {

    }
}
