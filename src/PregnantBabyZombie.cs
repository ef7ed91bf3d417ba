/*
 * A small zombie that jumps as soon as it starts, on a parabola with gravity 10, from its spawn
 * point to a random nearby ground point, and then uses the base movement. The landing point is
 * drawn and clamped first, and the launch velocity is derived from it. Each frame places the
 * zombie by elapsed time until it lands.
 */
using UnityEngine;

public class PregnantBabyZombie : Zombie
{
    [SerializeField]
    private float flyDuration;

    bool isJumping = false;
    float jumpTimer = 0;
    Vector3 initialVelocity;
    Vector3 initialPosition;
    Vector3 landingPoint;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1.2f, speed: 12.5f, stopDistance: 14.5f, attackPower: 8, isDependToGround: false, to_be_delete_later: false, isOverHead: true);

        isJumping = true;

        initialPosition = new Vector3(transform.position.x, transform.position.y, 0);
        IdentifyLandingPoint();
        IdentifyInitialVelocity();
    }

    protected override void ZombieMoves()
    {
        if (isJumping)
        {
            jumpTimer += Time.deltaTime;

            float currentPositionX = initialPosition.x + initialVelocity.x * jumpTimer;
            float currentPositionY = initialPosition.y + initialVelocity.y * jumpTimer - 0.5f * 10 * jumpTimer * jumpTimer;
            transform.position = new Vector3(currentPositionX, currentPositionY, 0);

            // The time guard stops the jump from ending in its first frames when the landing point
            // is higher than the start and y is still below it.
            if(transform.position.y <= landingPoint.y && jumpTimer >= 0.95f * flyDuration)
            {
                isJumping = false;
                jumpTimer = 0;
            }
        }
        else
        {
            base.ZombieMoves();
        }
    }

    private void IdentifyLandingPoint()
    {
        // Landing x lies within 4.5 of the spawn x, clamped between the barrier contact x plus
        // half the collider width and the right ground edge.
        float randomValuesOffset = Random.Range(-4.5f, 4.5f);
        float landPointCoordX = transform.position.x + randomValuesOffset;
        if(landPointCoordX >= CoordinatesManager.rightGroundEdgeCoordX)
        {
            landPointCoordX = CoordinatesManager.rightGroundEdgeCoordX;
        }
        else if(landPointCoordX <= MainBarrier.Instance.GetRightContactPointCoordX() + GetComponent<BoxCollider2D>().size.x / 2)
        {
            landPointCoordX = MainBarrier.Instance.GetRightContactPointCoordX() + GetComponent<BoxCollider2D>().size.x / 2;
        }

        randomValuesOffset = Random.Range(-4.5f, 4.5f);
        float landPointCoordY = transform.position.y + randomValuesOffset;
        // Landing y is clamped between the bottom ground y plus half the collider height and the
        // top ground y.
        if(landPointCoordY >= CoordinatesManager.topGroundCoordY)
        {
            landPointCoordY = CoordinatesManager.topGroundCoordY;
        }
        else if(landPointCoordY <= CoordinatesManager.bottomGroundCoordY + GetComponent<BoxCollider2D>().size.y / 2)
        {
            landPointCoordY = CoordinatesManager.bottomGroundCoordY + GetComponent<BoxCollider2D>().size.y / 2;
        }

        landingPoint = new Vector3(landPointCoordX, landPointCoordY, 0);
    }

    private void IdentifyInitialVelocity()
    {
        float initialVelocityX = (landingPoint.x - transform.position.x) / flyDuration;
        // Example: T = 1, start (10, 0) and landing (8, 2) give velocity (-2, 7), and at t = 1 y =
        // 7 - 5 = 2.
        float initialVelocityY = (landingPoint.y + 0.5f * 10 * flyDuration * flyDuration - transform.position.y)
            / flyDuration;

        initialVelocity = new Vector3(initialVelocityX, initialVelocityY, 0);
    }

    protected override void AddKilledZombie()
    {

    }

    protected override void OnDestroy()
    {

    }
}
