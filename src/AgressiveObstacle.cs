/*
 * A placeable obstacle that fights zombies. A zombie that touches it with its feet above the
 * obstacle's bottom edge is held, and zombies lower than that pass through. Every hitTime seconds
 * after placement, each held zombie takes damage. It builds on SmallFence's placement, level and
 * durability state, scales its damage by level in Start, and removes itself shortly after its
 * durability runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class AgressiveObstacle : SmallFence
{
    public float damage;
    public float hitTime;

    protected float hitTimer;
    protected List<Zombie> zombieList;

    private Animator animator;

    protected override void Start()
    {
        base.Start();
        zombieList = new List<Zombie>();
        if(GetComponent<Animator>() != null)
        {
            animator = GetComponent<Animator>();
        }
        bottomCoordY = transform.position.y - yOffset;

        // Each level adds 10% of the base damage. For example, damage 10 at level 3 becomes 10 +
        // 10·0.1·3 = 13.
        damage += damage * 0.1f * level;
    }

    protected override void Update()
    {
        base.Update();
        print("TopCoord = " + topCoordY);
        if (isPlaced)
        {
            hitTimer += Time.deltaTime;
            if(hitTimer >= hitTime)
            {
                CheckZombieList();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Zombie>() != null)
        {
            BoxCollider2D zombieCollider = collision.gameObject.GetComponent<BoxCollider2D>();
            // The zombie's bottom is its centre minus half its collider height. For example, with
            // the obstacle's bottom at -2 and a zombie at -1 with height 2, the zombie's bottom is
            // -2, which is not above the obstacle's, so the collision between the two is switched
            // off.
            float zombieBottomCoordY = collision.gameObject.transform.position.y - zombieCollider.size.y / 2;
            if(bottomCoordY < zombieBottomCoordY)
            {
                Zombie zombie = collision.gameObject.GetComponent<Zombie>();
                zombieList.Add(zombie);
                if(GetComponent<Animator>() != null)
                {
                    animator.SetTrigger("Fight");
                }
            }
            else
            {
                Physics2D.IgnoreCollision(zombieCollider, GetComponent<BoxCollider2D>());
            }
        }
        
    }

    private void CheckZombieList()
    {
        for(int i = 0; i < zombieList.Count; i++)
        {
            // Destroyed zombies compare equal to null here, so they are dropped instead of hit.
            if(zombieList[i] == null)
            {
                zombieList.Remove(zombieList[i]);
            }
            else
            {
                zombieList[i].DecreaseHealth(damage);
                hitTimer = 0;
            }
        }
    }

    public override void TakeDamage(float damage)
    {
        durability -= damage;
        if (durability <= 0)
        {
            // With its collider disabled the obstacle gets no new contacts during the 0.3 seconds
            // before removal.
            GetComponent<BoxCollider2D>().enabled = false;
            if (GetComponent<Animator>() != null)
            {
                animator.SetTrigger("Dead");
            }
            Destroy(gameObject, 0.3f);
        }
    }

    protected override void CheckPlaceAvailability()
    {
        float bottomEdgeY = transform.position.y - yOffset;
        // The obstacle is tinted red when its bottom edge lies outside the band from
        // bottomGroundCoordY to topGroundCoordY, or when placing is prohibited.
        if (bottomEdgeY > CoordinatesManager.topGroundCoordY || bottomEdgeY < CoordinatesManager.bottomGroundCoordY || isPlacingProhibited)
        {
            spriteRenderer.color = Color.red;
        }
        else
        {
            spriteRenderer.color = Color.white;
        }
    }

    protected override string GetItemName()
    {
        return "MonkeyFighter";
    }
}
