/*
 * Serializable record for one extra item; the item scripts find it by itemName and spend its
 * ammount.
 */
using UnityEngine;

[System.Serializable]
public class SerializableExtraItem 
{
    public string itemName;
    public int itemLevel;
    public int ammount;
    public int maxAmmount;
    public int availableOnLevel;

}
