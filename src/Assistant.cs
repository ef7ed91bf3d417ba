using UnityEngine;

/// <summary>
/// Saved parameters of one assistant, kept in AssistantsManager.actualAssistansList.
/// </summary>
[System.Serializable]
public class Assistant
{
    public string gunName;
    public int assistantLevel;
    public int availableOnLevel;
    public int initialAmmoAmmount;
    public int ammoAmmount;
    public float fireRate;
    public float reloadTime;
    public float gunPower;
    public int clipCapacity;
    public Vector3 firePoint;
}
