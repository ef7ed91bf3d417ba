/*
 * Serializable wrapper that holds the item records and a string array for the slots.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SerializableItemList
{
    public List<SerializableExtraItem> serializableItemList;
    public string[] serializableItemsInSlots;

}
