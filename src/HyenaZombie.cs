/*
 * A ground zombie whose only behaviour here is setting its stats after the base start-up.
 */
using UnityEngine;

public class HyenaZombie : Zombie
{

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1, speed: 20, stopDistance: 5, attackPower: 5);
    }
}
