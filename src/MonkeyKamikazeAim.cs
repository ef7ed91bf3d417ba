/*
 * Aim marker for a kamikaze strike. It follows the pointer while unplaced. On release at a valid
 * spot it spends one Kamikaze item, spawns the flyer aimed at this point with the item level, and
 * destroys itself. An invalid drop or an empty stock destroys the marker without launching
 * anything. MonkeyKamikaze handles the flight and the explosion.
 */
using UnityEngine;

public class MonkeyKamikazeAim : Obstacle
{
    protected bool isPlaced = false;
    protected bool isPlacingProhibited = false;
    protected Vector3 mousePositionInWorldCoords;
    private int level;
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
            // Only the ground's top line limits the aim; overlapping other objects does not turn
            // the marker red.
            if (topCoordY > CoordinatesManager.topGroundCoordY)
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
                // The tint set above decides whether the drop counts.
                if (spriteRenderer.color != Color.red)
                {

                    foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
                    {
                        if (item.itemName == "Kamikaze")
                        {
                            if (item.ammount > 0)
                            {
                                item.ammount -= 1;
                                level = item.itemLevel;
                                isPlaced = true;
                                GameObject kamikaze = Instantiate(ExtraItemsList.Instance.monkeyKamikaze);
                                // The aim point becomes the flyer's target, and Initialize moves
                                // the flyer to its own start above and to the left of it.
                                kamikaze.GetComponent<MonkeyKamikaze>().Initialize(transform.position);
                                // The item level sets both the flyer's explosion power and the
                                // explosion's size.
                                kamikaze.GetComponent<MonkeyKamikaze>().SetExploisonPower(level);
                                ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                                // Destroy takes effect after the current frame, so the counter
                                // update below still runs; break then ends the item search.
                                Destroy(gameObject);
                                GameUIManager.Instance.UpdateItemCounter(item.itemName);
                                break;
                            } else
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
    
}
