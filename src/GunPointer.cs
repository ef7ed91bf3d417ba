/*
 * Forwards drag and drop events on its UI object to TouchManager, choosing the gun, item or
 * assistant handler by the active equipment tab. Outside the EquipScreen scene it disables itself.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class GunPointer : MonoBehaviour, IDragHandler, IDropHandler
{
    void Awake()
    {
        string sceneName = SceneManager.GetActiveScene().name;

        if(sceneName != "EquipScreen")
        {
            // A disabled behaviour receives no event system callbacks, so dragging does nothing in
            // other scenes.
            this.enabled = false;
        }

    }

    /// <summary>
    /// The first drag event, while TouchManager has no dragged slot, starts the drag for the
    /// current tab. Later events move that slot to the pointer position. Other tabs, such as the
    /// main barrier, are ignored.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (EquipmentUIManager.activeTabType == TabType.Guns)
        {
            if (TouchManager.Instance.GetInstantiatedSlot() == null)
            {
                TouchManager.Instance.OnGunSlotDragStart();
            }
            else
            {
                TouchManager.Instance.GetInstantiatedSlot().transform.position = Input.mousePosition;
            }
        }
        else if (EquipmentUIManager.activeTabType == TabType.Items)
        {
            if (TouchManager.Instance.GetInstantiatedSlot() == null)
            {
                TouchManager.Instance.OnItemSlotDragStart();
            }
            else
            {
                TouchManager.Instance.GetInstantiatedSlot().transform.position = Input.mousePosition;
            }
        }
        else if (EquipmentUIManager.activeTabType == TabType.Assistants)
        {
            if (TouchManager.Instance.GetInstantiatedSlot() == null)
            {
                TouchManager.Instance.OnAssistantSlotDragStart();
            }
            else
            {
                TouchManager.Instance.GetInstantiatedSlot().transform.position = Input.mousePosition;
            }
        }
    }

    /// <summary>
    /// A drop is passed to the active tab's drop handler, and other tabs ignore it.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        if (EquipmentUIManager.activeTabType == TabType.Guns)
        {
            TouchManager.Instance.OnGunSlotDrop();
        }
        else if (EquipmentUIManager.activeTabType == TabType.Items)
        {
            TouchManager.Instance.OnItemSlotDrop();
        }
        else if (EquipmentUIManager.activeTabType == TabType.Assistants)
        {
            TouchManager.Instance.OnAssistantSlotDrop();
        }

    }
}
