/*
 * Base class for obstacles. Start reads half the box height into yOffset and finds a sprite
 * renderer. TakeDamage wears durability down and destroys the object at 0 or below. bottomCoordY
 * and topCoordY stay 0 until a subclass sets them.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public float durability;
    protected float yOffset;
    protected float bottomCoordY;
    protected float topCoordY;
    protected SpriteRenderer spriteRenderer;

    protected virtual void Start()
    {
        if(GetComponent<BoxCollider2D>() != null)
        {
            // With no BoxCollider2D, yOffset stays 0.
            yOffset = GetComponent<BoxCollider2D>().size.y / 2;
        }
        // Falls back to a child's renderer when the object has none of its own.
        if (GetComponent<SpriteRenderer>() == null)
        {
            spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }
        else
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

    }

    public virtual void TakeDamage(float damage)
    {
        durability -= damage;
        if (durability <= 0)
        {
            Destroy(gameObject);
        }
    }
    public float GetDurability()
    {
        return durability;
    }
    public void SetDurability(float durability)
    {
        this.durability = durability;
    }
    public float GetBottomCoordY()
    {
        return bottomCoordY;
    }
    public float GetTopCoordY()
    {
        return topCoordY;
    }
}
