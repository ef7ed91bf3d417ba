/*
 * A flying zombie that carries an egg child object. It releases the egg when it crosses the middle
 * ground x or when it dies. Near the barrier it drops to a random ground height and then goes back
 * to the base movement. The egg reports its destruction through EggDestroyed, so the carrier never
 * releases it after that.
 */
using UnityEngine;

public class EggCarrierZombie : Zombie
{
    [SerializeField]
    private GameObject eggZombie;
    /// <summary>
    /// True once the egg has been released or destroyed, which keeps it from being released twice.
    /// </summary>
    private bool eggIsDropped;

    bool isGoingDown = false;
    float downDestinationPointCoordY;
    Vector3 downDestanationPoint;

    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 1.5f, speed: 20, stopDistance: 10, attackPower: 5, isDependToGround: true);
    }

    protected override void ZombieMoves()
    {
        if (!isGoingDown)
        {
            if(transform.position.x <= CoordinatesManager.middleGroundCoordX && !eggIsDropped && eggZombie != null)
            {
                DropEgg();
            }

            base.ZombieMoves();

            // The threshold is the barrier contact x plus half the collider width plus 0.25, e.g.
            // 2 + 1.5 / 2 + 0.25 = 3.
            if (transform.position.x <= 
                MainBarrier.Instance.GetRightContactPointCoordX() + GetComponent<BoxCollider2D>().size.x / 2f + 0.25f)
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

            if(transform.position.y <= downDestinationPointCoordY)
            {
                isGoingDown = false;               
            }
        }
    }

    public void EggDestroyed()
    {
        eggIsDropped = true;
    }

    protected override void ZombieDeath()
    {
        if (!eggIsDropped)
        {
            DropEgg();
        }

        base.ZombieDeath();
    }

    private void DropEgg()
    {
        // Detaching the egg starts its fall, since EggZombie only moves while it has no parent.
        eggZombie.transform.SetParent(null);
        float dropPointY = CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>());
        eggZombie.GetComponent<EggZombie>().SetDropPoint(new Vector3(transform.position.x, dropPointY, 0));

        eggIsDropped = true;
    }
}
