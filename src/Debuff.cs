using UnityEngine;

/// <summary>
/// Timed effect on one zombie: it deals debuffDamage per second until debuffTime runs out.
/// </summary>
public abstract class Debuff : MonoBehaviour
{
    protected float debuffTime;
    protected float debuffTimer;
    protected float debuffDamage;
    protected Zombie zombie;
    protected DebuffManager debuffManager;
    protected SpriteRenderer spriteRenderer;
    public Sprite debuffSprite;

    public abstract void StartDebuff();
    protected abstract void StopDebuff();

    /// <summary>
    /// Must be called before the first Update, which reads zombie and debuffManager.
    /// </summary>
    public void Initialize(Zombie zombie, DebuffManager debuffManager, float debuffTime, float debuffDamage)
    {
        this.zombie = zombie;
        this.debuffManager = debuffManager;
        this.debuffTime = debuffTime;
        this.debuffDamage = debuffDamage;
        spriteRenderer = GetComponent<SpriteRenderer>();
        transform.parent = zombie.transform;
        // Sits above the zombie's collider centre, half the collider height up, and draws one
        // layer over its sprite.
        float posy = zombie.transform.position.y + zombie.GetComponent<BoxCollider2D>().size.y / 2;
        float posx = zombie.transform.position.x;
        transform.position = new Vector3(posx, posy, zombie.transform.position.z);
        spriteRenderer.sprite = debuffSprite;
        spriteRenderer.sortingOrder = zombie.GetComponentInChildren<SpriteRenderer>().sortingOrder + 1;
    }

    private void Update()
    {
        debuffTimer += Time.deltaTime;
        if (debuffTimer >= debuffTime)
        {
            StopDebuff();
            // Each StopDebuff destroys this object, so this branch runs once, at expiry.
            debuffManager.ClearDebuff(this);
        }
        else
        {
            // Scaling by deltaTime makes the damage per second: 1 damage over 5 s totals 5.
            zombie.DecreaseHealth(debuffDamage * Time.deltaTime); 
        }
    }

    /// <summary>
    /// Re-applying a debuff restarts its duration instead of stacking another one.
    /// </summary>
    public void ResetTimer()
    {
        debuffTimer = 0f;
        print("ResetTimer");
    }
}
