/*
 * A flying transport that drops a paratroop every 2 to 2.5 units of leftward travel until five
 * have jumped. It then flips its sprite and flies to x 10 at its own height. It waits three
 * seconds there and starts a new run from that point.
 */
using UnityEngine;

public class TransportFlyingZombie : Zombie
{
    float reloadTime;
    float reloadTimer;
    Vector3 reloadPoint;
    int transportCapacity;
    int jumpedParatroopers;
    float paratrooperStepX;

    [SerializeField]
    private GameObject paratroop;

    [SerializeField]
    private Transform unloadPoint;

    protected override void Start()
    {
        base.Start();

        SetZombieParameters(healthPoint: 1, speed: 16, stopDistance: 0, attackPower: 0, isDependToGround: true);
        reloadTime = 3f;
        transportCapacity = 5;
        // The first drop comes 2 to 2.5 units left of the spawn x, e.g. a spawn at 20 drops
        // between 17.5 and 18.
        paratrooperStepX = transform.position.x - Random.Range(2f, 2.5f);

        reloadPoint = new Vector3(10, transform.position.y, 0);
    }

    protected override void ZombieMoves()
    {
        if(jumpedParatroopers < transportCapacity)
        {
            base.ZombieMoves();

            // Each drop sets the next threshold from the current x, so drops stay spaced even if a
            // frame overshoots the threshold.
            if(transform.position.x <= paratrooperStepX)
            {
                paratrooperStepX = transform.position.x - Random.Range(2f, 2.5f);
                jumpedParatroopers += 1;
                Instantiate(paratroop, unloadPoint.position, Quaternion.identity);
                animator.SetTrigger("OnExit");
                if(jumpedParatroopers == transportCapacity)
                {
                    GetComponentInChildren<SpriteRenderer>().flipX = true;
                }
            }
        }
        else
        {
            FlyingToReload();
        }
    }

    private void FlyingToReload()
    {
        transform.position = Vector3.MoveTowards(transform.position, reloadPoint, Time.deltaTime * speed);

        if(transform.position == reloadPoint)
        {   
            // The timer only advances while the transport is exactly at the reload point, which
            // MoveTowards reaches exactly.
            reloadTimer += Time.deltaTime;
            
            if(reloadTimer >= reloadTime)
            {
                reloadTimer = 0;
                GetComponentInChildren<SpriteRenderer>().flipX = false;
                jumpedParatroopers = 0;
                paratrooperStepX = transform.position.x - Random.Range(2f, 2.5f);
            }
        }
    }
}
