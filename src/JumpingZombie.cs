/*
 * A ground zombie that walks left at its own speed until x 2.6. It then leaps on a parabola with
 * gravity 10. After flyDuration seconds it reaches the barrier contact x plus half its collider
 * width, at its starting height.
 */
using UnityEngine;

public class JumpingZombie : Zombie
{
    [SerializeField]
    private float flyDuration;

    private float jumpTimer = 0;
    private bool isJumping = false;
    /// <summary>
    /// Ensures the launch velocity is computed only once, on the first frame of the jump.
    /// </summary>
    private bool isJumpingStarted = false;

    private Vector3 landingPoint;
    private Vector3 initialVelocity;
    private Vector3 initialPosition;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(1, 20, stopDistance: 12.5f, attackPower: 7);
    }

    protected override void ZombieMoves()
    {
        if (!isJumping)
        {
            moveVector = new Vector3(-GetSpeed() * Time.deltaTime, 0, 0);
            transform.position += moveVector;

            if (transform.position.x <= 2.6f)
            {
                landingPoint = new Vector3(MainBarrier.Instance.GetRightContactPointCoordX(), transform.position.y, 0);
                initialPosition = new Vector3(transform.position.x, transform.position.y, 0);

                isJumping = true;
            }
        }
        else
        {
            jumpTimer += Time.deltaTime;

            if (!isJumpingStarted)
            {
                float initialVelocityX = (landingPoint.x + GetComponent<BoxCollider2D>().size.x/2 - transform.position.x) / flyDuration;
                // The vertical speed solves y0 + v*T - 5*T^2 = landing y. For example, T = 1 with
                // equal heights gives v = 5, and the zombie peaks 1.25 above the start at t = 0.5.
                float initialVelocityY = (landingPoint.y + 0.5f * 10 * flyDuration * flyDuration - transform.position.y)
                    / flyDuration;

                initialVelocity = new Vector3(initialVelocityX, initialVelocityY, 0);

                isJumpingStarted = true;

                animator.SetTrigger("Jump");
            }

            float currentPositionX = initialPosition.x + initialVelocity.x * jumpTimer;
            float currentPositionY = initialPosition.y + initialVelocity.y * jumpTimer - 0.5f * 10 * jumpTimer * jumpTimer;
            // Position is computed from the total elapsed time rather than added up frame by
            // frame, so uneven frame times don't bend the arc.
            transform.position = new Vector3(currentPositionX, currentPositionY, 0);
        }
    }

}
