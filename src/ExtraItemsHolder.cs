/*
 * Publishes the inspector-filled list of item slot rects through a static Instance assigned in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExtraItemsHolder : MonoBehaviour
{
    public static ExtraItemsHolder Instance;

    public List<RectTransform> itemSlots; 

    void Awake()
    {
        Instance = this;
    }
}
