/*
 * A flying zombie that follows the base movement until it is just right of the barrier. It then
 * descends straight down to a random ground height and switches its animation to attacking.
 */
using UnityEngine;

public class FlyingZombie : Zombie
{
    bool isGoingDown = false;
    float downDestinationPointCoordY;
    Vector3 downDestanationPoint;

    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 2, speed: 15, stopDistance: 10, attackPower: 5, isDependToGround: true);
    }

    protected override void ZombieMoves()
    {
        if (!isGoingDown)
        {
            base.ZombieMoves();

            // The trigger x is the barrier contact x plus half the collider width plus 0.25, e.g.
            // contact 2 and width 1 give 2.75.
            if (transform.position.x <= MainBarrier.Instance.GetRightContactPointCoordX() + 
                GetComponent<BoxCollider2D>().size.x/2f + 0.25f)
            {
                downDestinationPointCoordY = CoordinatesManager.Instance
                    .RandomGroundCoordinateY(GetComponent<BoxCollider2D>());

                downDestanationPoint = new Vector3(transform.position.x, downDestinationPointCoordY, 0);

                isGoingDown = true;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, downDestanationPoint, Time.deltaTime * speed);
           
            // Reaching the target height clears isGoingDown, so later frames use the base movement
            // again.
            if (transform.position.y <= downDestinationPointCoordY)
            {
                isGoingDown = false;
                animator.SetBool("isAtacking", true);
            }
        }
    }
}
