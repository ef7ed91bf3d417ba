using UnityEngine;

/// <summary>
/// Kamikaze blast that damages only obstacles and leaves zombies unharmed.
/// </summary>
public class ExploisonKamiZombie : Exploison
{
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Obstacle>() != null)
        {
            Obstacle barrier = collision.gameObject.GetComponent<Obstacle>();
            barrier.TakeDamage(exploisonPower);
        }
    }
}
