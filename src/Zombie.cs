/*
 * Base behaviour for enemies that walk left, attack obstacles they land on, and pay gold when they
 * die. FixedUpdate, while the game is not paused, dispatches on zombieState to move, attack, die,
 * jump or teleport. Collisions and DecreaseHealth change that state outside the dispatch.
 * Subclasses call base.Start, then SetZombieParameters, and override the movement, lifebar and
 * other virtual hooks. Destroying the object asks WavesManager to check for a win.
 */
using UnityEngine;
[RequireComponent(typeof(Rigidbody2D))]
public abstract class Zombie : MonoBehaviour
{
    protected ZombieState zombieState;
    /// <summary>
    /// Set in the Inspector; GetReward may quarter it before it is paid and shown.
    /// </summary>
    [SerializeField]
    private int reward;

    protected float speed;
    /// <summary>
    /// Speed restored when the zombie leaves the obstacle it attacked.
    /// </summary>
    protected float initialSpeed;
    protected float health;
    protected float maxHealth;
    private float attackPower;
    private float attackSpeed;
    protected bool isFlying;
    protected bool isRangedAttacker;
    protected bool isArmored;
    protected GameObject lifeBar;
    protected Animator animator;
    private Rigidbody2D zombieRigidbody;
    protected Obstacle obstacleToDestroy;
    protected DebuffManager debuffManager;
    protected Vector3 moveVector;
    /// <summary>
    /// Set by ZombieDeath so the one-time death steps run only once, although the Dying branch runs
    /// on every physics step.
    /// </summary>
    protected bool isDying;

    protected virtual void Start()
    {
        if (GetComponent<Animator>() != null)
        {
            animator = GetComponent<Animator>();
        }
        zombieState = ZombieState.Moving;
        // Runs inside base.Start, before a subclass's own Start code sets its parameters.
        InstantiateLifebar();

    }

    protected virtual void InstantiateLifebar()
    {
        lifeBar = Instantiate(UtilityManager.Instance.lifeBarPrefab);
        lifeBar.transform.SetParent(this.transform, false);
        if (GetComponent<BoxCollider2D>() != null)
        {
            // The bar sits 0.1 above the collider's top edge, measured in unscaled collider size;
            // at y 0 with size.y 1 it goes to 0.6.
            float yCoord = this.transform.position.y + (GetComponent<BoxCollider2D>().size.y / 2) + 0.1f;
            lifeBar.transform.position = new Vector3(this.transform.position.x, yCoord, 0);
        }

    }
    /// <summary>
    /// Fills both the current and the reference values, speed with initialSpeed and health with
    /// maxHealth, so later SetSpeed calls and lifebar ratios have a baseline.
    /// </summary>
    protected virtual void SetZombieParameters(float speed, float health, float attackPower, float attackSpeed, bool isFlying, bool isRangedAttacker, bool isArmored)
    {
        this.speed = speed;
        this.initialSpeed = speed;
        this.health = health;
        this.maxHealth = health;
        this.attackSpeed = attackSpeed;
        this.attackPower = attackPower;
        this.isFlying = isFlying;
        this.isRangedAttacker = isRangedAttacker;
        this.isArmored = isArmored;
    }

    /// <summary>
    /// Older call form; the values go slot by slot to the method above, so healthPoint lands in
    /// speed, speed in health, stopDistance in attackPower and attackPower in attackSpeed.
    /// </summary>
    protected void SetZombieParameters(float healthPoint, float speed, float stopDistance, float attackPower, bool isDependToGround = false, bool isRange = false, bool to_be_delete_later = false, bool isOverHead = false)
    {
        // isOverHead is not read anywhere.
        SetZombieParameters(healthPoint, speed, stopDistance, attackPower, isDependToGround, isRange, to_be_delete_later);
    }

    void FixedUpdate()
    {
        // In a pause the state machine simply stops, so zombies neither move nor deal damage.
        if (GameManager.Instance.state != GameState.Pause)
        {
            performBehaviour();
        }

    }

    /// <summary>
    /// deciding method that specifies what zombie will do at the moment
    /// </summary>
    public void performBehaviour()
    {
        if (zombieState == ZombieState.Moving)
        {
            animator.SetBool("isMoving", true);
            ZombieMoves();
        }
        else if (zombieState == ZombieState.Attacking)
        {
            animator.SetBool("isAtacking", true);
            ZombieAttacks();
        }
        else if (zombieState == ZombieState.Dying)
        {
            // Turning the collider off ends further collisions with the dying zombie.
            if (this.GetComponent<BoxCollider2D>().enabled)
                this.GetComponent<BoxCollider2D>().enabled = false;
            if (!this.isDying)
            {
                // The reward is adjusted and paid before ZombieDeath, so the reward text created
                // there shows the adjusted amount.
                GetReward();
                ZombieDeath();
                animator.SetBool("isDying", true);
            }

        }
        else if (zombieState == ZombieState.Jumping)
        {
            ZombieJumping();
        }
        else if (zombieState == ZombieState.Teleporting)
        {
            ZombieTeleporting();
        }
    }

    protected virtual void ZombieAttacks()
    {
        if (GetObstacleToDestroy() != null)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step. Attack power 10 and speed
            // 3 with a 0.02 step deal 0.6 per step, which is 30 per second.
            float currentDamage = GetAttackPower() * GetAttackSpeed() * Time.deltaTime;
            GetObstacleToDestroy().TakeDamage(currentDamage);

        }
    }

    /// <summary>
    /// Moves a zombie to a specific direction
    /// </summary>
    protected virtual void ZombieMoves()
    {
        // Moves speed units per second toward negative x; a speed of 0 holds the zombie in place.
        moveVector = new Vector3(-this.GetSpeed() * Time.deltaTime, 0f, 0f);
        this.transform.position = this.transform.position + moveVector;
    }

    /// <summary>
    /// Destroys a zombie
    /// </summary>
    protected virtual void ZombieDeath()
    {
        isDying = true;
        AddKilledZombie();

        // Removal is delayed by 0.3 seconds. OnDestroy then runs the win check.
        Destroy(this.gameObject, 0.3f);
    }

    protected virtual void AddKilledZombie()
    {
        UtilityManager.Instance.InstantiateRewardText(this.gameObject, this.reward);
        GameManager.Instance.AddKilledZombie(this.transform.position);
    }

    protected virtual void ZombieJumping()
    {
    }
    protected virtual void ZombieTeleporting()
    {
    }

    protected void GetReward()
    {
        // A level number below the opened level means a replay, and the reward is divided by 4
        // with integer division, so 10 becomes 2. The field is overwritten, but the isDying guard
        // keeps this to one division.
        if (PlayerPrefs.GetInt("LevelNumber") < PlayerPrefs.GetInt("OpenedLevel"))
            reward = reward / 4;
        MoneyAndMainFenceManager.gold += reward;

    }

    public virtual void DecreaseHealth(float wound)
    {
        // Health is not clamped. Health 35 with a wound of 7 sets the bar to 28/35 = 0.8, and any
        // result at or below zero switches the state to Dying.
        health -= wound;
        lifeBar.GetComponent<_2dxFX_EnergyBar>().BarProgress = health / maxHealth;
        if (health <= 0)
        {
            zombieState = ZombieState.Dying;
        }
    }
    public void DebuffZombie(DebuffState state)
    {
        // The first debuff creates a DebuffManager child bound to this zombie; every later debuff
        // goes through CheckDebuffManager on that same manager.
        if (debuffManager == null)
        {
            GameObject debuffObj = Instantiate(UtilityManager.Instance.debuffManager);
            debuffObj.transform.SetParent(this.transform);
            debuffManager = debuffObj.GetComponent<DebuffManager>();
            debuffManager.SetZombie(this.GetComponent<Zombie>());
            debuffManager.InitializeDebuffManager(state);

        }
        else
        {
            debuffManager.CheckDebuffManager(state);
        }
    }

    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Obstacle>())
        {
            // Compares the zombie's lower edge with the obstacle's bottom. At or above it, the
            // zombie stops and attacks. Below it, collisions between the two colliders are ignored
            // from then on, so the zombie passes through.
            float bottomYCord = this.transform.position.y - (GetComponent<BoxCollider2D>().size.y / 2);
            if (bottomYCord >= collision.gameObject.GetComponent<Obstacle>().GetBottomCoordY())
            {
                zombieState = ZombieState.Attacking;
                obstacleToDestroy = collision.gameObject.GetComponent<Obstacle>();
                SetSpeed(0);
            }
            else
            {
                Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), collision.gameObject.GetComponent<BoxCollider2D>());

            }

        }
    }
    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        // Only the attacked obstacle going away sends the zombie back to moving at its initial
        // speed; other bodies ending their contact, or a dying zombie's own collider going off,
        // change nothing.
        if (zombieState == ZombieState.Dying || collision.gameObject.GetComponent<Obstacle>() != obstacleToDestroy)
        {
            return;
        }
        zombieState = ZombieState.Moving;
        animator.SetBool("isAtacking", false);
        SetSpeed(initialSpeed);

    }
    public float GetSpeed()
    {
        return speed;
    }
    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }

    public float GetHealth()
    {
        return health;
    }
    public void SetHealth(float health)
    {
        this.health = health;
    }
    public float GetAttackPower()
    {
        return attackPower;
    }
    public void SetAttackPower(float attackPower)
    {
        this.attackPower = attackPower;
    }

    public float GetAttackSpeed()
    {
        return attackSpeed;
    }
    public void SetAttackSpeed(float attackSpeed)
    {
        this.attackSpeed = attackSpeed;
    }
    public Rigidbody2D GetZombieRigidbody()
    {
        return zombieRigidbody;
    }
    public Obstacle GetObstacleToDestroy()
    {
        return this.obstacleToDestroy;
    }
    public bool GetArmorStatus()
    {
        return isArmored;
    }

    public ZombieState GetZombieState()
    {
        return zombieState;
    }

    public bool IsFlying()
    {
        return isFlying;
    }

    /// <summary>
    /// Runs on every destruction, including the delayed Destroy from ZombieDeath.
    /// </summary>
    protected virtual void OnDestroy()
    {
        WavesManager.Instance.CheckWinCondition();
    }

}
