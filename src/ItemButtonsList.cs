/*
 * Exposes the inspector-assigned item button objects through a singleton set in Awake; the list
 * itself is returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemButtonsList : MonoBehaviour
{
    public static ItemButtonsList Instance;
    [SerializeField] private List<GameObject> itemButtonsList;

    void Awake()
    {
        Instance = this;
    }

    public List<GameObject> GetItembuttonsList()
    {
        return itemButtonsList;
    }
}
