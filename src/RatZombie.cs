/*
 * A ground zombie that only sets its stats after the base start-up.
 */
using UnityEngine;

public class RatZombie : Zombie
{
    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 2.5f, speed: 3, stopDistance: 2.5f, attackPower: 7);
    }

}
