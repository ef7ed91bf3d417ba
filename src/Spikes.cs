/*
 * Placeable spikes. While unplaced they slide along the middle ground line under the pointer. A
 * valid release spends one Spikes item, applies the level upgrades and starts the animator. Once
 * placed, Update flips them between shown and hidden every hideAppearTime seconds, and only shown
 * spikes poison zombies that enter them.
 */
using UnityEngine;

public class Spikes : Obstacle
{
    protected bool isPlaced = false;
    protected bool isPlacingProhibited = false;
    protected Vector3 mousePositionInWorldCoords;
    [SerializeField] private float poisonTime;
    [SerializeField] private float poisonDamage;
    [SerializeField] private float hideAppearTime;
    private float hideAppearTimer;
    private bool isSpikesAppear;
    private Animator animator;
    private int level;
    protected override void Start()
    {
        base.Start();
        GetComponent<BoxCollider2D>().isTrigger = true;
        animator = GetComponent<Animator>();
        // The animator stays off until placement, which turns it on with the spikes shown.
        animator.enabled = false;
    }

    protected virtual void Update()
    {
        if (!isPlaced)
        {
            ActiveGun.Instance.isItemCatched = true;
            Vector2 mousePosition = Input.mousePosition;
            mousePositionInWorldCoords = Camera.main.ScreenToWorldPoint(mousePosition);
            // Only x follows the pointer and y is pinned to the middle ground line, so only an
            // overlap can make the spot invalid.
            transform.position = new Vector3(mousePositionInWorldCoords.x, CoordinatesManager.middleGroundCoordY, 0f);
            if (isPlacingProhibited)
            {
                spriteRenderer.color = Color.red;
            }
            else
            {
                spriteRenderer.color = Color.white;
            }
            if (Input.GetMouseButtonUp(0))
            {
                ActiveGun.Instance.isItemCatched = false;
                if (spriteRenderer.color != Color.red)
                {
                    foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
                    {
                        if (item.itemName == "Spikes")
                        {
                            if (item.ammount > 0)
                            {
                                item.ammount -= 1;
                                level = item.itemLevel;
                                // Each level adds 20% to poison damage and 10% to poison time and
                                // cuts the toggle interval by 10%. An interval of 2 at level 3
                                // becomes 1.4; at level 10 it reaches 0 and the state flips on
                                // every frame.
                                poisonDamage = poisonDamage + poisonDamage * 0.2f * level;
                                poisonTime = poisonTime + poisonTime * 0.1f * level;
                                hideAppearTime = hideAppearTime - hideAppearTime * 0.1f * level;
                                isPlaced = true;
                                animator.enabled = true;
                                isSpikesAppear = true;
                                animator.SetBool("isSpikeAppear", isSpikesAppear);
                                GameUIManager.Instance.UpdateItemCounter(item.itemName);
                                break;
                            } else
                            {
                                Destroy(gameObject);
                            }
                        }
                    }
                    
                } else
                {
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            // Counts toward the next toggle; resetting the timer to 0 discards any overshoot.
            hideAppearTimer += Time.deltaTime;
            if (hideAppearTimer >= hideAppearTime)
            {
                isSpikesAppear = !isSpikesAppear;
                // The collider is enabled only while the spikes are out, so hidden spikes receive
                // no trigger events.
                GetComponent<BoxCollider2D>().enabled = isSpikesAppear;
                animator.SetBool("isSpikeAppear", isSpikesAppear);
                hideAppearTimer = 0;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Before placement, any overlap blocks the drop. After it, only zombies that enter while
        // the spikes are out are poisoned.
        if (!isPlaced)
        {
            isPlacingProhibited = true;
        }
        else if (isSpikesAppear && collision.gameObject.GetComponent<Zombie>() != null)
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();
            zombie.DebuffZombie(DebuffState.Poisoned);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // After placement, exits are ignored because the flag no longer matters.
        if (!isPlaced)
        {
            isPlacingProhibited = false;
        }
    }
}
