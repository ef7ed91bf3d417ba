/*
 * A carrier that descends straight down from its spawn point to a random ground height, then
 * replaces itself with the paratrooper prefab.
 */
using UnityEngine;

public class TransportParatrooperZombie : Zombie
{
    [SerializeField]
    private GameObject paratrooper;
    Vector3 dropPoint;

    protected override void Start()
    {
        base.Start();
        SetZombieParameters(healthPoint: 5, speed: 12, stopDistance: 0, attackPower: 0, isDependToGround: true);

        dropPoint = new Vector3(transform.position.x, CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>()), 0);
    }

    protected override void ZombieMoves()
    {
        transform.position = Vector3.MoveTowards(transform.position, dropPoint, Time.deltaTime * speed);

        if (transform.position.y <= dropPoint.y)
        {
            Instantiate(paratrooper, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// These empty overrides mean the base AddKilledZombie and OnDestroy never run for this type.
    /// </summary>
    protected override void AddKilledZombie()
    {

    }

    protected override void OnDestroy()
    {

    }
}
