/*
 * Tints every child Image red when blocked and white when unblocked, and starts out blocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotsBlockedRepresentation : MonoBehaviour
{
    private Image[] slotsImages;

    void Awake()
    {
        // Collected once in Awake. The array includes this object's own Image and only active
        // ones, so Images added or activated later are not tinted.
        slotsImages = GetComponentsInChildren<Image>();

        // Starts locked; something else must call SetBlocked(false) to unlock the slots.
        SetBlocked(true);
    }

    public void SetBlocked(bool isBlocked)
    {
        if (!isBlocked)
        {
            foreach (Image image in slotsImages)
            {
                image.color = Color.white;
            }
        }
        else
        {
            foreach (Image image in slotsImages)
            {
                image.color = Color.red;
            }
        }   
    }
}
