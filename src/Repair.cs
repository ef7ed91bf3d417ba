/*
 * Applies one repair use in Start. It spends a Repair item and adds 40% of the main barrier's
 * initial durability plus 10% per level, capped at the initial value, then destroys itself. For
 * initial 100, level 2 and current 70, the result is 70 + 60 = 130, capped to 100.
 */
using UnityEngine;

public class Repair : MonoBehaviour
{
    private int level;
    private void Start()
    {
        foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
        {
            if (item.itemName == "Repair")
            {
                if (item.ammount > 0)
                {
                    item.ammount -= 1;
                    level = item.itemLevel;
                    float incemetForUpgrade = MainBarrier.Instance.GetInitialDurability() * 0.1f * level;
                    float ncrementedDurability = MainBarrier.Instance.GetInitialDurability() * 0.4f + incemetForUpgrade;
                    float possibleDurability = MainBarrier.Instance.GetDurability() + ncrementedDurability;
                    if (possibleDurability > MainBarrier.Instance.GetInitialDurability())
                    {
                        possibleDurability = MainBarrier.Instance.GetInitialDurability();
                    }
                    MainBarrier.Instance.SetDurability(possibleDurability);
                    GameUIManager.Instance.UpdateItemCounter(item.itemName);
                    Destroy(gameObject);
                    break;
                } else
                {
                    // With an empty stock nothing is restored.
                    Destroy(gameObject);
                }
            }
        }
    }
}
