/*
 * A target marker for the air strike item. It follows the mouse until the button is released, then
 * either spends one AirStrike from the inventory and launches seven rockets in a zigzag around the
 * release point, or destroys itself. While being dragged it sets ActiveGun's isItemCatched and
 * isNewPrefabCreationBlocked, and it clears them on drop. After placement StartAirStrike runs on a
 * repeating timer, and the marker removes itself after its last rocket.
 */
using UnityEngine;

public class AirStrikeAim : Obstacle
{
    protected bool isPlaced;
    protected bool isPlacingProhibited;
    protected Vector3 mousePositionInWorldCoords;
    protected int airStrikeRockets;
    protected Vector3 airStrikeCenter, rocketOffset;
    protected Vector3[] airStrikeRocketsPossitions;
    protected int level;

    private bool isLaunched;

    protected override void Start()
    {
        base.Start();
        airStrikeRocketsPossitions = new Vector3[7];
        rocketOffset = new Vector3(-3, 7, 0);
    }

    protected virtual void Update()
    {
        if(!isPlaced)
        {
            ActiveGun.Instance.isItemCatched = true;
            ActiveGun.Instance.isNewPrefabCreationBlocked = true;
            Vector2 mousePosition = Input.mousePosition;
            mousePositionInWorldCoords = Camera.main.ScreenToWorldPoint(mousePosition);
            mousePositionInWorldCoords = new Vector3(mousePositionInWorldCoords.x, mousePositionInWorldCoords.y, 0);
            transform.position = mousePositionInWorldCoords;
            // The target is valid only while its top edge (centre plus yOffset) is no higher than
            // topGroundCoordY. The red tint marks an invalid target, and the release code checks
            // for it.
            topCoordY = transform.position.y + yOffset;

            if(topCoordY > CoordinatesManager.topGroundCoordY)
            {
                spriteRenderer.color = Color.red;
            }
            else
            {
                spriteRenderer.color = Color.white;
            }

            if(Input.GetMouseButtonUp(0))
            {
                ActiveGun.Instance.isItemCatched = false;
                if(spriteRenderer.color != Color.red)
                {
                    // The first AirStrike entry with stock is spent and the method returns. If the
                    // stock is zero, the marker is destroyed without being placed.
                    foreach (SerializableExtraItem serIt in ExtraItemsManager.actualSerializableItemList)
                    {
                        if (serIt.itemName == "AirStrike")
                        {
                            if (serIt.ammount > 0)
                            {
                                serIt.ammount--;
                                level = serIt.itemLevel;
                                ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                                isPlaced = true;
                                airStrikeCenter = transform.position;
                                FillAirStrikeArray();
                                GameUIManager.Instance.UpdateItemCounter(serIt.itemName);
                                return;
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
                    Destroy(gameObject);
                    ActiveGun.Instance.isNewPrefabCreationBlocked = false;
                }
            }
        }
        else
        {
            // isLaunched keeps the repeating call from being scheduled again on later frames.
            if(!isLaunched)
            {
                // The first rocket comes after 0.1 s, then one every 0.2 s, so all seven are out
                // by 1.3 s. The eighth call, at 1.5 s, destroys the marker, which also ends the
                // repeating call.
                InvokeRepeating("StartAirStrike", 0.1f, 0.2f);
                isLaunched = true;
            }
        }
    }

    private void StartAirStrike()
    {
        if(airStrikeRockets >= airStrikeRocketsPossitions.Length)
        {
            Destroy(gameObject);
        }
        else
        {
            // Each rocket starts 3 units left of and 7 units above its target, is given that
            // target, and gets the item level as its explosion power.
            GameObject rocket = Instantiate(ExtraItemsList.Instance.airStrikeRocket, airStrikeRocketsPossitions[airStrikeRockets] + rocketOffset, Quaternion.identity);
            rocket.GetComponent<AirStrikeRocket>().Initialize(airStrikeRocketsPossitions[airStrikeRockets]);
            rocket.GetComponent<AirStrikeRocket>().SetExploisonPower(level);
            airStrikeRockets++;
        }
    }

    private void FillAirStrikeArray()
    {
        // Targets are 1.375 units apart, from 4.125 left to 4.125 right of the centre, and
        // alternate 0.5 below and above it, making a zigzag 8.25 units wide.
        airStrikeRocketsPossitions[0] = new Vector3(airStrikeCenter.x - 4.125f, airStrikeCenter.y - 0.5f, 0);
        airStrikeRocketsPossitions[1] = new Vector3(airStrikeCenter.x - 2.75f, airStrikeCenter.y + 0.5f, 0);
        airStrikeRocketsPossitions[2] = new Vector3(airStrikeCenter.x - 1.375f, airStrikeCenter.y - 0.5f, 0);
        airStrikeRocketsPossitions[3] = new Vector3(airStrikeCenter.x, airStrikeCenter.y + 0.5f, 0);
        airStrikeRocketsPossitions[4] = new Vector3(airStrikeCenter.x + 1.375f, airStrikeCenter.y - 0.5f, 0);
        airStrikeRocketsPossitions[5] = new Vector3(airStrikeCenter.x + 2.75f, airStrikeCenter.y + 0.5f, 0);
        airStrikeRocketsPossitions[6] = new Vector3(airStrikeCenter.x + 4.125f, airStrikeCenter.y - 0.5f, 0);
    }
}
