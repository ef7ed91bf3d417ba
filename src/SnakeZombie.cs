/*
 * A zombie that advances in steps and spits one ranged shot at the barrier's x, on its own height,
 * after each step. While it touches an obstacle it deals damage over time instead. ZombieMoves
 * hands over to ZombieAttacks by setting Attacking when the step's point is reached. A ranged
 * attack sets the next point and hands control back.
 */
using UnityEngine;

public class SnakeZombie : Zombie
{
    private bool isRangedAttack;
    [SerializeField]
    private float spitAttackPower;
    [SerializeField]
    private float offsetBetweenSplits;

    private Vector3 destanationPoint;

    private GameObject spitBullet;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1.5f, speed: 10, stopDistance: 7.5f, attackPower: 5, isDependToGround: false,
        isRange: true);

        // The first stop lies between 11 - offsetBetweenSplits and 1.5 beyond it, e.g. offset 2
        // gives 9 to 10.5.
        destanationPoint = new Vector3(11 - offsetBetweenSplits + Random.Range(0f, 1.5f), transform.position.y, 0);
        isRangedAttack = true;
    }

    protected override void ZombieMoves()
    {
        base.ZombieMoves();

        if (transform.position.x <= destanationPoint.x)
        {
            zombieState = ZombieState.Attacking;
            animator.SetBool("isMoving", false);
        }
    }

    protected override void ZombieAttacks()
    {
        if (isRangedAttack)
        {
            spitBullet = Instantiate(UtilityManager.Instance.spittingZombieBullet, transform.position, Quaternion.identity);
            spitBullet.GetComponent<Bullet>().SetBulletPower(spitAttackPower);
            spitBullet.GetComponent<Bullet>().SetTargetAndRotationAngle(new
                Vector3(MainBarrier.Instance.transform.position.x, transform.position.y, 0));

            destanationPoint = new Vector3(transform.position.x - offsetBetweenSplits + Random.Range(0f, 1.5f), transform.position.y, 0);
            zombieState = ZombieState.Moving;
            animator.SetBool("isAtacking", false);
        }
        else if (GetObstacleToDestroy() != null)
        {
            // Damage scales with frame time, so per second it comes to attack power times attack
            // speed.
            GetObstacleToDestroy().TakeDamage(GetAttackPower() * GetAttackSpeed() * Time.deltaTime);
        }
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
        // Any collision switches to melee until the next collision exit.
        isRangedAttack = false;
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
        base.OnCollisionExit2D(collision);
        isRangedAttack = true;
    }
}
