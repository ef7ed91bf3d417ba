/*
 * Wires a button click to ActiveGun.Instance.ChangeGun. The gun name is derived once in Start from
 * the GunType on this object's GunButtonInformation.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunButton : MonoBehaviour
{
    Button gunButton;
    GunType gunType;
    string gunName;

    void Start()
    {
        gunButton = GetComponent<Button>();
        gunType = GetComponent<GunButtonInformation>().gunType;
        gunName = UtilityManager.Instance.GunTypeToString(gunType);

        gunButton.onClick.AddListener(() => { ActiveGun.Instance.ChangeGun(gunName); });
    }
}
