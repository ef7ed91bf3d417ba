/*
 * Publishes the inspector-filled list of gun slot rects through the static Instance that Awake
 * sets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunButtonsHolder : MonoBehaviour
{
    public static GunButtonsHolder Instance;

    public List<RectTransform> gunSlots;


    void Awake()
    {
        Instance = this;
    }
}
