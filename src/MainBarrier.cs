/*
 * The main fence that zombies attack. It is a scene-wide Instance whose durability comes from the
 * fence manager, and its starting value is kept as the cap that Repair uses. Its fall ends the
 * game as a loss.
 */
using UnityEngine;

public class MainBarrier : Obstacle
{
    public static MainBarrier Instance;
    private float initialDurability;
    private float rightContactPointCoordX;
    private void Awake()
    {
        Instance = this;
        // The fence level's durability, worked out by MoneyAndMainFenceManager (awake before it).
        durability = MoneyAndMainFenceManager.mainFenceDurability;
        initialDurability = GetDurability();
        // Right edge in world x: the centre plus half the collider's width, without the collider's
        // offset or the object's scale.
        rightContactPointCoordX = transform.position.x + GetComponent<BoxCollider2D>().size.x / 2;
    }

    protected override void Start()
    {
        base.Start();
        // base.Start must run first, because it sets yOffset from the collider height.
        bottomCoordY = transform.position.y - yOffset;
        topCoordY = transform.position.y + yOffset;
    }
    public override void TakeDamage(float damage)
    {
        durability -= damage;
        if (durability <= 0)
        {
            GameManager.Instance.ChangeGameState(GameState.Lose);
            Destroy(gameObject);
        }
    }
    public float GetInitialDurability()
    {
        return initialDurability;
    }
    public float GetRightContactPointCoordX()
    {
        return rightContactPointCoordX;
    }
}
