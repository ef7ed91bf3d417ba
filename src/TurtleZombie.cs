/*
 * Zombie that walks for four seconds, then stands hidden for three, in a repeating cycle. Its
 * collider is switched off while it hides.
 */
using UnityEngine;

public class TurtleZombie : Zombie
{
    private bool isHided;
    private float timer;
    private float hideTime;
    private float walkingTime;

    protected override void Start()
    {
        base.Start();
        // With seven arguments this picks the virtual overload, in slot order speed, health,
        // attackPower, attackSpeed, then the flying, ranged and armored flags.
        SetZombieParameters(0.75f, 35f, 10f, 3f, false, false, false);
        hideTime = 3f;
        walkingTime = 4f;
    }
    protected override void InstantiateLifebar()
    {
        lifeBar = Instantiate(UtilityManager.Instance.lifeBarPrefab);
        lifeBar.transform.SetParent(this.transform, false);
        if (GetComponent<BoxCollider2D>() != null)
        {
            // Sets the bar 0.1 above three quarters of the collider height rather than the base
            // class's half height; a size.y of 2 puts it 1.6 above the pivot.
            float yCoord = this.transform.position.y + (GetComponent<BoxCollider2D>().size.y * 0.75f) + 0.1f;
            lifeBar.transform.position = new Vector3(this.transform.position.x, yCoord, 0);
        }

    }
    protected override void ZombieMoves()
    {
        timer += Time.deltaTime;
        // One timer times both phases and is reset at each switch. Speed drops to 0 on hiding and
        // is set back to initialSpeed on unhiding, which overwrites any speed changed in between.
        if (!isHided && timer > walkingTime)
        {
            isHided = true;
            SetSpeed(0);
            timer = 0;
            animator.SetTrigger("Hide");
        }
        else if (isHided && timer > hideTime)
        {
            isHided = false;
            SetSpeed(initialSpeed);
            this.timer = 0;
            animator.SetTrigger("Unhide");
        }

        // The collider is re-enabled on every walking frame, so it is active again on the first
        // frame after unhiding.
        if (!isHided)
        {
            GetComponent<BoxCollider2D>().enabled = true;
            moveVector = new Vector3(-this.GetSpeed() * Time.deltaTime, 0f, 0f);
            this.transform.position = this.transform.position + moveVector;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

}
