/*
 * An overhead zombie that triples its speed and plays its run animation on the first hit. Every
 * hit then updates its health bar, and it dies at zero health.
 */
using UnityEngine;

public class RhinoZombie : Zombie
{
    private bool isWounded = false;
    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 0.5f, speed: 35, stopDistance: 20, attackPower: 4,
                to_be_delete_later: false, isOverHead: true);
    }

    public override void DecreaseHealth(float wound)
    {
        health -= wound;

        if (!isWounded)
        {
            speed = speed * 3;
            isWounded = true;
            animator.SetTrigger("Run");
        }

        // Bar progress is the fraction of health left, e.g. 0.3 of 0.5 gives 0.6.
        lifeBar.GetComponent<_2dxFX_EnergyBar>().BarProgress = health / maxHealth;

        if (health <= 0)
        {
            zombieState = ZombieState.Dying;
        }
    }
}
