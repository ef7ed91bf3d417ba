/*
 * An overhead zombie that, on death, spawns four smallHippoZombie instances at its position before
 * the base death handling runs.
 */
using UnityEngine;

public class PregnantZombie : Zombie
{
    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 0.6f, speed: 26, stopDistance: 27, attackPower: 6, isDependToGround: false, to_be_delete_later: false, isOverHead: true);
    }

    protected override void ZombieDeath()
    {
        for(int i = 0; i < 4; i++)
        {
            Instantiate(UtilityManager.Instance.smallHippoZombie, transform.position, Quaternion.identity);
        }
        base.ZombieDeath();
    }
}
