/*
 * A flying zombie that follows the base movement until it reaches the middle ground x. It then
 * dives at five times its speed toward a random ground point at the barrier's contact x. It
 * explodes with power 150 on its first collision.
 */
using UnityEngine;

public class DiveFlyingZombie : Zombie
{

    /// <summary>
    /// Set to true once the dive starts and never reset here, so the base movement is skipped from
    /// then on.
    /// </summary>
    bool isDiving = false;
    Vector3 divingDestinationPoint;

    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 0.8f, speed: 19, stopDistance: 0, attackPower: 0, isDependToGround: true, to_be_delete_later: false, isOverHead: false);
    }

    protected override void ZombieMoves()
    {
        if (!isDiving)
        {
            base.ZombieMoves();

            if (transform.position.x <= CoordinatesManager.middleGroundCoordX)
            {
                // The speed is multiplied only once, because isDiving is set in the same step;
                // e.g. 19 becomes 95.
                speed = speed * 5;
                SetDivingDestination();

                isDiving = true;
                animator.SetBool("isMoving", false);
                animator.SetBool("isAtacking", true);
            }
        }
        else
        {
            // MoveTowards stops exactly at the target, so once there the zombie stays put.
            transform.position = Vector3.MoveTowards(transform.position, divingDestinationPoint, Time.deltaTime * speed);
        }
    }

    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collision triggers the explosion. During the dive it spawns at the dive target rather
        // than at the zombie's own position; before the dive, with no target yet, at the zombie.
        GameObject newExploison = Instantiate(ExploisonManager.Instance.zombieKamiExploison, isDiving ? divingDestinationPoint : transform.position, Quaternion.identity);
        ExploisonKamiZombie newExploisonKamiZombie = newExploison.GetComponent<ExploisonKamiZombie>();
        newExploisonKamiZombie.SetExploisonPower(150);

        Destroy(gameObject);
    }

    private void SetDivingDestination()
    {
        float destX = MainBarrier.Instance.GetRightContactPointCoordX();
        float destY = CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>());

        divingDestinationPoint = new Vector3(destX, destY, 0);
    }
}
