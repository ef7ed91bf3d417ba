/*
 * A flying carrier that appears at one of two escape points and visits movesNumber random points
 * above the ground, hovering hoveringTime at each. It then leaves through a random escape point
 * and removes itself on arrival. Any trigger contact along the way destroys it and drops one
 * AirBonus at its position.
 */
using UnityEngine;

public class RandomFlyBonusCarrier : MonoBehaviour
{
    [SerializeField]
    private float hoveringTime;
    [SerializeField]
    private float speed;
    [SerializeField]
    private int movesNumber;
    [SerializeField]
    private GameObject bonusPrefab;

    private float hoveringTimer;
    private int movesAreMaded;
    private bool isGoingToEscapePoint;
    private float maxPositionX, minPositionX, maxPositionY, minPositionY;

    private Vector3 escapePoint1, escapePoint2, destinationPoint;
    private bool bonusSpawned;

    // Use this for initialization
    private void Start () {
        maxPositionX = CoordinatesManager.rightGroundEdgeCoordX;
        // The left bound is the main barrier's right edge, its centre plus half its collider
        // width.
        minPositionX = MainBarrier.Instance.transform.position.x + MainBarrier.Instance.GetComponent<BoxCollider2D>().size.x / 2;
        maxPositionY = 4f; //(-1.3 + 9.3) / 2
        minPositionY = -1.3f;
        escapePoint1 = new Vector3(2, 6.5f, 0);
        escapePoint2 = new Vector3(12, 2, 0);
        int posIndex = Random.Range(0, 2);
        if(posIndex == 0)
        {
            transform.position = escapePoint1;
        }
        else
        {
            transform.position = escapePoint2;
        }
        destinationPoint = GetRandomDestinationPoint();
    }

    // Update is called once per frame
    private void Update ()
    {
        if (isGoingToEscapePoint)
        {
            transform.position = Vector3.MoveTowards(transform.position, destinationPoint, Time.deltaTime * speed);
            // MoveTowards stops exactly on the target, so this check succeeds on arrival.
            if (transform.position == destinationPoint)
            {
                Destroy(gameObject);
            }
        }
        else if (transform.position != destinationPoint)
        {
             transform.position = Vector3.MoveTowards(transform.position, destinationPoint, Time.deltaTime * speed);
        }
        else
        {
            hoveringTimer += Time.deltaTime;
            if(hoveringTimer >= hoveringTime)
            {
                destinationPoint = GetRandomDestinationPoint();
                hoveringTimer = 0;
                // The count goes up after each hover. With movesNumber 3 the carrier hovers at
                // three points, and the fourth point picked is replaced by an escape point.
                movesAreMaded++;
                if(movesAreMaded >= movesNumber)
                {
                    isGoingToEscapePoint = true;
                    int posIndex = Random.Range(0, 2);
                    if (posIndex == 0)
                    {
                        destinationPoint = escapePoint1;
                    }
                    else
                    {
                        destinationPoint = escapePoint2;
                    }
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // bonusSpawned stops a second contact from spawning another bonus before the deferred
        // Destroy takes effect.
        if (!bonusSpawned)
        {
            GameObject bonus = Instantiate(bonusPrefab);
            bonus.GetComponent<AirBonus>().SetPosition(transform.position);
            bonusSpawned = true;
            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.bonusDestroyed);
        }
        Destroy(gameObject);
    }

    private Vector3 GetRandomDestinationPoint()
    {
        // The float overload includes both ends, so targets can fall anywhere in the full
        // rectangle.
        float destinationX = Random.Range(minPositionX, maxPositionX);
        float destinationY = Random.Range(minPositionY, maxPositionY);
        return new Vector3(destinationX, destinationY, 0);
    }
}
