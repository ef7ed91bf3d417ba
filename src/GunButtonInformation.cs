/*
 * Inspector data holding the GunType a gun button stands for.
 */
using UnityEngine;

public class GunButtonInformation : MonoBehaviour
{
    public GunType gunType;
}
