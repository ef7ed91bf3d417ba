/*
 * Tracks which enemies are inside this trigger area, sorting each Zombie into a ground or flying
 * list on enter and removing it on exit; TargetController reads these lists and the emptiness
 * flags to pick targets. Objects without a Zombie component are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

//This class takes care of adding and removing enemies from targets list, also checks for enemy presence
public class TargetCollider : MonoBehaviour
{
    private List<GameObject> groundTargets;
    private List<GameObject> flyingTargets;

    private bool isGroundTargetsEmpty;
    private bool isFlyingTargetsEmpty;

    // Start is called before the first frame update
    void Start()
    {
        // The lists are created in Start, so a trigger event or query before then would find them
        // null.
        groundTargets = new List<GameObject>();
        flyingTargets = new List<GameObject>();

        isGroundTargetsEmpty = true;
        isFlyingTargetsEmpty = true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Adding enemies to the proper list
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();
            // IsFlying is read again on exit to choose the list to remove from, so its value must
            // not change while the zombie is inside, or the removal would look in the other list.
            if (!zombie.IsFlying())
            {
                groundTargets.Add(collision.gameObject);
                isGroundTargetsEmpty = false;
            }
            else
            {
                flyingTargets.Add(collision.gameObject);
                isFlyingTargetsEmpty = false;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        //Removing enemies from the proper list
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();
            if (!zombie.IsFlying())
            {
                groundTargets.Remove(collision.gameObject);                
            }
            else
            {
                flyingTargets.Remove(collision.gameObject);
            }
            // Both flags are rechecked after any removal, whichever list the exiting zombie came
            // from.
            if (groundTargets.Count == 0)
            {
                isGroundTargetsEmpty = true;
            }
            if (flyingTargets.Count == 0)
            {
                isFlyingTargetsEmpty = true;
            }
        }
    }

    public bool IsGroundTargetsEmpty()
    {
        return isGroundTargetsEmpty;
    }

    public bool IsFlyingTargetsEmpty()
    {
        return isFlyingTargetsEmpty;
    }

    /// <summary>
    /// Returns the live list, not a copy, so callers see later additions and removals.
    /// </summary>
    public List<GameObject> GetGroundTargets()
    {
        return groundTargets;
    }

    public List<GameObject> GetFlyingTargets()
    {
        return flyingTargets;
    }

}
