/*
 * Spawns an extra item prefab from ExtraItemsList when a button passes the item's name as a
 * string, but only if the player holds at least one. Each known name maps to one prefab, and an
 * unknown name does nothing. Availability is read from
 * ExtraItemsManager.actualSerializableItemList, and the amount is not changed here.
 */
using UnityEngine;

public class TestExampleButton : MonoBehaviour
{
    /// <summary>
    /// The string is compared exactly, including case, both here and against the item names in the
    /// list.
    /// </summary>
    public void OnButtonDown(string extraObject)
    {
        if (extraObject == "Mine")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.mine);
            }
        }
        else if (extraObject == "Fence")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.smallFence);
            }
        }
        else if (extraObject == "ElectricFence")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.smallElectricFence);
            }
        }
        else if (extraObject == "MonkeyFighter")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.monkeyFighter);
            }
        }
        else if (extraObject == "Spikes")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.spikes);
            }
        }
        else if (extraObject == "Kamikaze")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.monkeyKamikazeAim);
            }
        }
        else if (extraObject == "AirStrike")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.airStrikeAim);
            }
        }
        else if (extraObject == "Blitz")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.blitz);
            }
        }
        else if(extraObject == "Repair")
        {
            if(IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.repair);
            }
        }
        else if (extraObject == "Napalm")
        {
            if (IsExtraItemAvailable(extraObject))
            {
                Instantiate(ExtraItemsList.Instance.napalm);
            }
        }
    }

    /// <summary>
    /// The first list entry whose itemName equals the string decides the result: true when its
    /// ammount is above 0. No matching entry, or an empty list, gives false.
    /// </summary>
    private bool IsExtraItemAvailable(string extraObject)
    {
        foreach(SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
        {
            if(extraObject == item.itemName)
            {
                if(item.ammount > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            
        }

        return false;
    }
}
