/*
 * Blast that plays its sound, lasts 0.5 s, and damages each zombie entering its trigger.
 */
using UnityEngine;

public class Exploison : MonoBehaviour
{
    protected float exploisonPower;

    private void Start()
    {
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.exploisonSound);
        Destroy(gameObject, 0.5f);
    }

    public void SetExploisonPower(float power)
    {
        exploisonPower = power;
    }

    /// <summary>
    /// Virtual so that a derived blast can replace the hit handling.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Zombie>())
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();

            if (zombie.GetArmorStatus())
            {
                // Armored zombies take a third, so a blast of power 15 deals 5.
                zombie.DecreaseHealth(exploisonPower / 3);
            }
            else
            {
                zombie.DecreaseHealth(exploisonPower);
            }
        }
    }
}
