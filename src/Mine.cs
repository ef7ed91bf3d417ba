/*
 * A placeable mine. While unplaced it follows the pointer and tints red where it may not go. On
 * release it either spends one Mine from the item stock and stays, or destroys itself. Once
 * placed, a zombie that enters its trigger with its feet at or above the mine's bottom sets off an
 * explosion scaled by the item level, and the mine is removed. ActiveGun's flags are raised during
 * the drag and cleared on each release path.
 */
using UnityEngine;

public class Mine : Obstacle
{
    protected bool isPlaced = false;
    protected bool isPlacingProhibited = false;
    protected Vector3 mousePositionInWorldCoords;
    /// <summary>
    /// Base power; placement adds 5 per item level, so level 2 gives 25.
    /// </summary>
    private float exploisonPower = 15f;
    private GameObject exploison;
    private int level;

    protected override void Start()
    {
        base.Start();
        // The collider is a trigger, so overlaps are reported during the drag and zombies later
        // pass through it.
        GetComponent<BoxCollider2D>().isTrigger = true;
    }
    protected virtual void Update()
    {
        if (!isPlaced)
        {
            ActiveGun.Instance.isItemCatched = true;
            ActiveGun.Instance.isNewPrefabCreationBlocked = true;
            Vector2 mousePosition = Input.mousePosition;
            mousePositionInWorldCoords = Camera.main.ScreenToWorldPoint(mousePosition);
            // Depth is forced to 0 because ScreenToWorldPoint returns a point at the camera's z.
            mousePositionInWorldCoords = new Vector3(mousePositionInWorldCoords.x, mousePositionInWorldCoords.y, 0f);
            transform.position = mousePositionInWorldCoords;
            topCoordY = transform.position.y + yOffset;
            // Red marks an invalid spot: the top is above the ground's upper line, or the mine
            // overlaps another collider.
            if (topCoordY > CoordinatesManager.topGroundCoordY || isPlacingProhibited)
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
                // The tint set above serves as the validity flag for the drop.
                if (spriteRenderer.color != Color.red)
                {

                    foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
                    {
                        if (item.itemName == "Mine")
                        {
                            // With no mines left, the dragged copy is removed and the block
                            // flag is cleared.
                            if (item.ammount > 0)
                            {
                                item.ammount -= 1;
                                level = item.itemLevel;
                                exploisonPower = exploisonPower + 5 * item.itemLevel;
                                ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                                isPlaced = true;
                                // Frozen at the drop spot; the trigger test compares a zombie's
                                // feet against this bottom.
                                bottomCoordY = transform.position.y - yOffset;
                                topCoordY = transform.position.y + yOffset;
                                GameUIManager.Instance.UpdateItemCounter(item.itemName);
                                break;
                            }
                            else
                            {
                                ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                                Destroy(gameObject);
                            }
                        }
                    }
                    
                }
                else
                {
                    ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                    Destroy(gameObject);
                }
                
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isPlaced)
        {
            // Before placement, any overlap, zombie or not, blocks the drop.
            isPlacingProhibited = true;
        }
        else if (collision.gameObject.GetComponent<Zombie>())
        {
            BoxCollider2D zombieCollider = collision.gameObject.GetComponent<BoxCollider2D>();
            // A zombie's feet are its centre minus half its collider height, without the
            // collider's offset or scale.
            float zombieBottomCoordY = collision.gameObject.transform.position.y - (zombieCollider.size.y / 2);
            // Only zombies whose feet are level with or above the mine's bottom set it off. With
            // the mine's bottom at -2, feet at -1.5 explode it and feet at -2.5 do not.
            if (zombieBottomCoordY >= GetBottomCoordY())
            {
                exploison = Instantiate(ExploisonManager.Instance.exploison, transform.position, Quaternion.identity);
                exploison.GetComponent<Exploison>().SetExploisonPower(exploisonPower);
                // Each level adds 10% to the explosion's width and height.
                float exploisonScaleX = exploison.transform.localScale.x + exploison.transform.localScale.x * 0.1f * level;
                float exploisonScaleY = exploison.transform.localScale.y + exploison.transform.localScale.y * 0.1f * level;
                exploison.transform.localScale = new Vector3(exploisonScaleX, exploisonScaleY, exploison.transform.localScale.z);
                Destroy(gameObject);
            } else
            {
                // A lower zombie does not explode the mine; instead the pair is passed to
                // IgnoreCollision.
                Physics2D.IgnoreCollision(zombieCollider, GetComponent<BoxCollider2D>());
            }

        } 
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any leaving collider clears the flag, whichever collider it is and whether or not the
        // mine is placed.
        isPlacingProhibited = false;
    }
}
