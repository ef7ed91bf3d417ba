/*
 * A ranged zombie that walks to x 4.8, fires a burst, retreats 3 to 6 units to the right, fires
 * another burst, and repeats. ZombieMoves and ZombieAttacks hand control to each other through
 * zombieState. Each leg ends by switching to Attacking, and each full burst switches back to
 * Moving. A new retreat point is picked only when the next leg goes backward.
 */
using UnityEngine;

public class ShootingZombie : Zombie
{
    [SerializeField]
    private float fireRate;
    private float fireRateTimer;
    [SerializeField]
    private int ammoAmmountInBurst;
    private int ammoCounter;
    Vector3 forwardDistancePoint;
    Vector3 backwardDistancePoint;
    /// <summary>
    /// Flipped at the end of every leg, so while attacking it names the direction of the next leg.
    /// </summary>
    bool isBackwardMove = false;
    GameObject bullet;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1, speed: 15, stopDistance: 20, attackPower: 0, isDependToGround: false, isRange: true);

        // Keeps the spawn height, so the zombie only moves along x.
        forwardDistancePoint = new Vector3(4.8f, transform.position.y, 0);
    }

    protected override void InstantiateLifebar()
    {
        lifeBar = Instantiate(UtilityManager.Instance.lifeBarPrefab);
        lifeBar.transform.SetParent(transform, false);
        if(GetComponent<BoxCollider2D>() != null)
        {
            // The bar sits 0.1 above the collider top and 1.75 right of the zombie's centre;
            // without a BoxCollider2D it keeps the prefab's local placement.
            float lifeBarCoordY = transform.position.y + GetComponent<BoxCollider2D>().size.y / 2 + 0.1f;
            lifeBar.transform.position = new Vector3(transform.position.x + 1.75f, lifeBarCoordY, 0);
        }
    }

    protected override void ZombieMoves()
    {
        if (!isBackwardMove)
        {
            transform.position = Vector3.MoveTowards(transform.position, forwardDistancePoint, speed * Time.deltaTime);

            if (transform.position.x <= forwardDistancePoint.x)
            {
                isBackwardMove = !isBackwardMove;
                zombieState = ZombieState.Attacking;
                animator.SetBool("isMoving", false);
                animator.SetBool("isAtacking", true);
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, backwardDistancePoint, speed * Time.deltaTime);

            if (transform.position.x >= backwardDistancePoint.x)
            {
                isBackwardMove = !isBackwardMove;
                zombieState = ZombieState.Attacking;
                animator.SetBool("isMoving", false);
                animator.SetBool("isAtacking", true);
            }
        }

    }

    protected override void ZombieAttacks()
    {
        // A finished burst resets the counter and returns to moving, but the firing code below
        // still runs in this same frame.
        if(ammoCounter >= ammoAmmountInBurst)
        {
            ammoCounter = 0;
            if (isBackwardMove)
            {
                SetBackwardDistance();
            }

            zombieState = ZombieState.Moving;
            animator.SetBool("isAtacking", false);
        }

        fireRateTimer += Time.deltaTime;

        // Shots come every fireRate seconds, e.g. with fireRate 0.5 a burst of 3 ends about 1.5
        // seconds after it starts.
        if (fireRateTimer >= fireRate && MainBarrier.Instance != null)
        {
            bullet = Instantiate(UtilityManager.Instance.zombieBullet, transform.position, Quaternion.identity);
            bullet.GetComponent<Bullet>().SetBulletPower(GetAttackPower());
            bullet.GetComponent<Bullet>().SetTargetAndRotationAngle(new Vector3(MainBarrier.Instance.transform.position.x, transform.position.y, 0));
            ammoCounter += 1;
            fireRateTimer = 0;
        }
    }

    private void SetBackwardDistance()
    {
        float offset = Random.Range(3f, 6f);
        backwardDistancePoint = new Vector3(transform.position.x + offset, transform.position.y, 0);
    }
}
