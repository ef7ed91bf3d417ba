/*
 * An egg that stays still while parented to its carrier. Once detached it falls at a fixed 5 units
 * per second to its drop point, where it spawns an egg child and switches to dying.
 */
using UnityEngine;

public class EggZombie : Zombie
{
    private Vector3 dropPoint;

    protected override void Start()
    {
        base.Start();
        SetZombieParameters(0, 10, 0, 0);
    }

    protected override void ZombieMoves()
    {
        if (transform.parent == null)
        {
            // The fall rate is the constant 5, not the speed set in Start.
            transform.position = Vector3.MoveTowards(transform.position, dropPoint, Time.deltaTime * 5);

            if (transform.position.y <= dropPoint.y)
            {
                Instantiate(UtilityManager.Instance.EggChildZombie, transform.position, Quaternion.identity);
                zombieState = ZombieState.Dying;
            }
        }
    }

    public void SetDropPoint(Vector3 dropPoint)
    {
        this.dropPoint = dropPoint;
    }

    protected override void ZombieDeath()
    {
        isDying = true;
        // The carrier is notified only while the egg is still parented, so an egg killed before
        // release keeps the carrier from releasing it later.
        if (GetComponentInParent<EggCarrierZombie>() != null)
        {
            GetComponentInParent<EggCarrierZombie>().EggDestroyed();
        }
        
        Destroy(gameObject, 0.3f);
    }

    protected override void AddKilledZombie()
    {

    }

    protected override void OnDestroy()
    {

    }
}
