/*
 * Inspector data holding the ItemType an item button stands for.
 */
using UnityEngine;

public class ItemButtonInformation : MonoBehaviour
{
    public ItemType itemType;
}
