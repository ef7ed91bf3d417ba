/*
 * A ground zombie that only sets its own stats after the base start-up.
 */
using UnityEngine;

public class DogZombie : Zombie
{
    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 1.5f, speed: 25, stopDistance: 7.5f, attackPower: 5);
    }

}
