/*
 * Placeable fence. While unplaced it follows the pointer, and CheckPlaceAvailability tints it red
 * where it may not go. On release, a valid drop spends one unit of the item named by GetItemName,
 * raises durability by level and makes the collider solid. Invalid drops and an empty stock
 * destroy the fence. Subclasses override GetItemName and CheckPlaceAvailability to reuse this
 * flow.
 */
using UnityEngine;

public class SmallFence : Obstacle
{
    protected bool isPlaced = false;
    protected bool isPlacingProhibited = false;
    protected Vector3 mousePositionInWorldCoords;
    protected int level;
    protected override void Start()
    {
        base.Start();
        // The collider is a trigger during the drag, so overlaps set isPlacingProhibited without
        // pushing anything.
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
            mousePositionInWorldCoords = new Vector3(mousePositionInWorldCoords.x, mousePositionInWorldCoords.y, 0f);
            transform.position = mousePositionInWorldCoords;
            topCoordY = transform.position.y + yOffset;
            // Sets the tint that the release check reads below.
            CheckPlaceAvailability();
            if (Input.GetMouseButtonUp(0))
            {
                ActiveGun.Instance.isItemCatched = false;
                // The tint from CheckPlaceAvailability decides whether the drop counts.
                if (spriteRenderer.color != Color.red)
                {
                    foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
                    {
                        if (item.itemName == GetItemName())
                        {         
                            if (item.ammount > 0)
                            {
                                item.ammount -= 1;
                                level = item.itemLevel;
                                // Durability grows by 20% per level, so 100 at level 3 becomes
                                // 160.
                                durability = durability + durability * 0.2f * level;
                                ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                                isPlaced = true;
                                // The collider becomes solid once the fence is placed, so zombies
                                // collide with it instead of passing through.
                                GetComponent<BoxCollider2D>().isTrigger = false;
                                bottomCoordY = transform.position.y - yOffset;
                                topCoordY = transform.position.y + yOffset;
                                GameUIManager.Instance.UpdateItemCounter(item.itemName);
                                break;
                            }
                            else
                            {
                                // With no stock left, the dragged copy is removed and the block
                                // flag is cleared.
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
        // Any overlap during the drag blocks the drop, and any exit clears the block.
        isPlacingProhibited = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        isPlacingProhibited = false; 
    }
    protected virtual string GetItemName()
    {
        return "Fence";
    }
    protected virtual void CheckPlaceAvailability()
    {
        // This local value shadows the bottomCoordY field, so the check leaves the field
        // unchanged; the field is set only at placement.
        float bottomCoordY = transform.position.y - yOffset;
        // The whole box must lie between the ground's bottom and top lines and touch nothing. For
        // example, with yOffset 0.5 and the top line at 0, a centre at -0.2 fails because its top
        // is at 0.3.
        if (topCoordY > CoordinatesManager.topGroundCoordY || bottomCoordY < CoordinatesManager.bottomGroundCoordY || isPlacingProhibited)
        {
            spriteRenderer.color = Color.red;
        }
        else
        {
            spriteRenderer.color = Color.white;
        }
    }
}
