/*
 * A flying zombie that first follows the base movement to a point 1.5 to 3 left of the middle
 * ground x. From there it keeps darting at five times its speed toward the barrier at a random
 * ground height. On contact with an Obstacle it strikes and flies back to that point at its
 * initial speed. isSpeedChanged marks a dart in progress, and isGoingBackAnRest marks the return.
 */
using UnityEngine;

public class StingerZombie : Zombie
{
    Vector3 attackingPoint;
    Vector3 destinationOfAttack;
    bool isGoingBackAnRest;
    bool isSpeedChanged;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 2, speed: 5, stopDistance: 25, attackPower: 0, isDependToGround: true);

        attackingPoint = new Vector3(CoordinatesManager.middleGroundCoordX - Random.Range(1.5f, 3f), transform.position.y, 0);
    }

    protected override void ZombieMoves()
    {
        if (transform.position.x > attackingPoint.x)
        {
            base.ZombieMoves();
        }
        else
        {
            if (!isGoingBackAnRest)
            {
                if (!isSpeedChanged)
                {
                    // This multiplies the current speed, so each dart is five times initialSpeed
                    // only because each strike resets the speed to it; e.g. 5 becomes 25.
                    SetSpeed(speed * 5);
                    float destinationPointX = MainBarrier.Instance.GetRightContactPointCoordX();
                    float destinationPointY = CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>());
                    destinationOfAttack = new Vector3(destinationPointX, destinationPointY, 0);

                    transform.position = Vector3.MoveTowards(transform.position, destinationOfAttack, Time.deltaTime * speed);

                    isSpeedChanged = true;

                    animator.SetBool("isAtacking", true);
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, destinationOfAttack, Time.deltaTime * speed);
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, attackingPoint, Time.deltaTime * speed);

                // Exact equality holds because MoveTowards lands exactly on the target; the next
                // frame starts a new dart.
                if (transform.position == attackingPoint)
                {
                    isGoingBackAnRest = false;
                }
            }
        }
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Obstacle>() != null)
        {
            collision.gameObject.GetComponent<Obstacle>().TakeDamage(GetAttackPower());
            isSpeedChanged = false;
            SetSpeed(initialSpeed);
            isGoingBackAnRest = true;
            animator.SetBool("isMoving", true);
        }
    }
}
