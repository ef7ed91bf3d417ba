/*
 * Holds a count and a type tag for a UI element, and shows the count in the first child Text
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmmountCounter : MonoBehaviour
{
    private int ammount;
    private string type;

    public void UpdateAmmount(int ammoAmmount)
    {
        ammount = ammoAmmount;

        gameObject.GetComponentInChildren<Text>().text = ammoAmmount.ToString(); 
    }
    public int GetAmmount()
    {
        return ammount;
    }

    public void SetObjectType(string type)
    {
        this.type = type;
    }

    public string GetType()
    {
        return type;
    }
}
