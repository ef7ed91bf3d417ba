/*
 * Serializable container pairing the assistants list with the names placed in slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class AssistantsList
{
    public List<Assistant> serializedAssitantsList;
    public string[] assistantsInSlots;
}
