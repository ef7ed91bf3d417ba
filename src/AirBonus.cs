/*
 * A collectable bonus that springs up from its spawn point, falls to a random ground height and is
 * removed after liveTime seconds unless clicked. In Awake it becomes gold, or in one case of four
 * an extra item picked from slotted items still below their maximum, with gold as the fallback
 * when none qualify. SetPosition must run before the first physics step so the arc starts from the
 * spawn point. A click inside its collider calls CollectBonus, which pays out and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AirBonus : MonoBehaviour
{
    [SerializeField]
    private float flyDuration, liveTime;
    [SerializeField]
    private int reward;

    private Vector3 initialPosition, initialVelocity;
    private float timer;
    private bool isMovingStarts;
    private List<string> availableItems;
    private bool isItem;
    private ItemType itemType;

    private Vector3 groundPosition;
    private Animator animator;

    // Use this for initialization
    private void Awake ()
    {
        animator = GetComponent<Animator>();
        availableItems = new List<string>();
        // The int overload excludes the upper bound, so the values are 0 to 3 and only 0 tries for
        // an item. The animator is turned off so its coin animation cannot replace the item
        // sprite.
        int randomBonus = Random.Range(0, 4);//Monye/Item spawn rate - 1/4 to spawn Item if posibal
        if (randomBonus == 0)
        {
            animator.enabled = false;
            SetItemType();
        }
        else
        {
            animator.SetTrigger("Coin");
        }
    }

    // Update is called once per frame
    private void FixedUpdate () {
        timer += Time.deltaTime;
        if (!isMovingStarts)
        {
            // The launch velocity is fixed on the first physics step. SetPosition puts the object
            // at initialPosition, so the horizontal part is zero. The vertical part is then
            // 5·flyDuration, which makes y = start + v·t − 5t² come back to the start height at t
            // = flyDuration. With flyDuration 1, the bonus peaks 1.25 units up at t = 0.5.
            float initialVelocityX = (initialPosition.x - transform.position.x) / flyDuration;
            float initialVelocityY = (initialPosition.y + 5f * flyDuration * flyDuration - transform.position.y) / flyDuration;
            initialVelocity = new Vector3(initialVelocityX, initialVelocityY, 0);
            isMovingStarts = true;
        }

        float currentCoordX = initialPosition.x + initialVelocity.x * timer;
        float currentCoordY = initialPosition.y + initialVelocity.y * timer - 5f * timer * timer;
        transform.position = new Vector3(currentCoordX, currentCoordY, 0);

        // From 95% of the flight time on, a bonus at or below the ground line is pinned to
        // groundPosition. The formula keeps pushing it lower, so the pin is applied again on every
        // later step.
        if (transform.position.y <= groundPosition.y && timer > flyDuration * 0.95f)
        {
            transform.position = groundPosition;
        }
        if(timer > liveTime)
        {
            Destroy(gameObject);
        }
    }

    // The click is read once per frame, as a press lasts one frame whether or not a physics step
    // runs in it.
    private void LateUpdate()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // Casting through Vector2 sets z to 0, the plane where FixedUpdate keeps the bonus.
            Vector3 mousePosition = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (GetComponent<BoxCollider2D>().bounds.Contains(mousePosition))
            {
                CollectBonus();
            }
        }
    }

    public void SetPosition(Vector3 position)
    {
        groundPosition = new Vector3(position.x, CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>()), 0);
        transform.position = position;
        initialPosition = position;
    }

    public void CollectBonus()
    {
        if (!isItem)
        {
            MoneyAndMainFenceManager.gold += reward;
            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.coinTaken);
            Destroy(gameObject);
        }
        else
        {
            // Items are matched as ItemType values. Destroy takes effect only at the end of the
            // frame, so the loop runs on and every matching entry gets one more.
            foreach (SerializableExtraItem serIt in ExtraItemsManager.actualSerializableItemList)
            {
                ItemType serType = UtilityManager.Instance.StringToItemType(serIt.itemName);
                if(itemType == serType)
                {
                    serIt.ammount += 1;
                    GameUIManager.Instance.UpdateItemCounter(
                        UtilityManager.Instance.ItemTypeToString(itemType));
                    SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                    Destroy(gameObject);
                }
            }
        }
    }

    private void SetItemType()
    {
        // Each non-empty slot adds its name once for every inventory entry of that name that is
        // below its maximum, so an item held in two slots is twice as likely to be picked.
        for (int i = 0; i < ExtraItemsManager.itemsInSlots.Length; i++)
        {
            if(ExtraItemsManager.itemsInSlots[i] != string.Empty && ExtraItemsManager.itemsInSlots[i] != null)
            {
                foreach (SerializableExtraItem serIt in ExtraItemsManager.actualSerializableItemList)
                {
                    if (ExtraItemsManager.itemsInSlots[i] == serIt.itemName && serIt.ammount < serIt.maxAmmount)
                    {
                        availableItems.Add(ExtraItemsManager.itemsInSlots[i]);
                    }
                }
            }
        }
        if(availableItems.Count == 0)
        {
            isItem = false;
            animator.enabled = true;
            animator.SetTrigger("Coin");
            return;
        }
        isItem = true;
        // The int overload gives each index of the list an equal chance.
        string itemName = availableItems[Random.Range(0, availableItems.Count)];
        itemType = UtilityManager.Instance.StringToItemType(itemName);

        SetItemImage(itemType);
    }

    private void SetItemImage(ItemType itemType)
    {
        ItemSlotImages itemImages = GetComponent<ItemSlotImages>();
        switch (itemType)
        {
            case ItemType.Blitz:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.blitz;
                break;
            case ItemType.Repair:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.repair;
                break;
            case ItemType.Napalm:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.napalm;
                break;
            case ItemType.Mine:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.mine;
                break;
            case ItemType.Fence:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.fence;
                break;
            case ItemType.ElectricFence:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.electricFence;
                break;
            case ItemType.MonkeyFighter:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.monkeyFighter;
                break;
            case ItemType.Kamikaze:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.kamikaze;
                break;
            case ItemType.AirStrike:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.airStrike;
                break;
            case ItemType.Spikes:
                GetComponentInChildren<SpriteRenderer>().sprite = itemImages.spikes;
                break;
        }

        // The first child is enlarged to 1.3 for every item, and an item type with no case keeps
        // its current sprite.
        Transform child = transform.GetChild(0);//Image
        child.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }
}
