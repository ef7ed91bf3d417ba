/*
 * A small ground zombie hatched from an egg; its empty overrides replace the base AddKilledZombie
 * and OnDestroy with no-ops.
 */
using UnityEngine;

public class EggChildZombie : Zombie
{
    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1, speed: 12, stopDistance: 5, attackPower: 5);
    }

    protected override void AddKilledZombie()
    {

    }

    protected override void OnDestroy()
    {
        
    }
}
