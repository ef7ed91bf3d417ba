/*
 * Component with a ChangeGun entry point that takes a GunType.
 */
using UnityEngine;

public class ActiveGunChanger : MonoBehaviour
{
    public void ChangeGun(GunType gunType)
    {
       
    }
}
