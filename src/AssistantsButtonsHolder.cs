/*
 * Exposes the inspector-filled list of assistant slot rects through a static Instance assigned in
 * Awake.
 */
using System.Collections.Generic;
using UnityEngine;


public class AssistantsButtonsHolder : MonoBehaviour
{
    public static AssistantsButtonsHolder Instance;

    public List<RectTransform> assistantSlots;

    void Awake()
    {
        Instance = this;
    }
}
