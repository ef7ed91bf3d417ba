/*
 * Electric fence variant. Start adds a lightning bolt that runs between two path points and resets
 * the zombie list. The overrides supply the placement rule and the inventory name ElectricFence.
 */
using System.Collections.Generic;
using UnityEngine;
using DigitalRuby.ThunderAndLightning;

public class SmallElectricFence : AgressiveObstacle
{
    [SerializeField] private GameObject lightningPrefab;
    [SerializeField] private GameObject firstPathPoint;
    [SerializeField] private GameObject secondPathPoint;
    private GameObject lightning;
    protected override void Start()
    {
        base.Start();
        lightning = Instantiate(lightningPrefab);
        // The two points define the bolt's path, added in this order.
        lightning.GetComponent<LightningBoltPathScript>().LightningPath.Add(firstPathPoint);
        lightning.GetComponent<LightningBoltPathScript>().LightningPath.Add(secondPathPoint);
        zombieList = new List<Zombie>();
    }
    
    protected override void CheckPlaceAvailability()
    {
        // This local value shadows the bottomCoordY field, so the check leaves the field
        // unchanged.
        float bottomCoordY = transform.position.y - yOffset;
        if (topCoordY > CoordinatesManager.topGroundCoordY || bottomCoordY < CoordinatesManager.bottomGroundCoordY || isPlacingProhibited)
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
        return "ElectricFence";
    }
}
