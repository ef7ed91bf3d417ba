/*
 * Exposes the inspector-assigned list of gun button objects through a singleton set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class GunButtonList : MonoBehaviour
{
    [SerializeField] private List<GameObject> gunButtons;
    public static GunButtonList Instance;

    void Awake()
    {
        Instance = this;
    }

    public List<GameObject> GetGunButtons()
    {
        return gunButtons;
    }
}
