/*
 * A ground zombie that explodes with power 100 and destroys itself when it collides with an
 * Obstacle. Other collisions are ignored, and the base collision handler is never called.
 */
using UnityEngine;

public class KamikazeZombie : Zombie
{
    GameObject exploison;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 2, speed: 10, stopDistance: 0, attackPower: 0);
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Obstacle>())
        {
            GameObject newExploison = Instantiate(ExploisonManager.Instance.zombieKamiExploison, transform.position, Quaternion.identity);
            newExploison.GetComponent<ExploisonKamiZombie>().SetExploisonPower(100);

            Destroy(gameObject);
        }
    }
}
