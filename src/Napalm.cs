/*
 * Applies one napalm use entirely in Start. It spends a Napalm item, scales its damage by level,
 * and sets on fire every ground and flying zombie reported by each TargetController collider. With
 * an empty stock it destroys itself and does nothing else.
 */
using UnityEngine;

public class Napalm : MonoBehaviour
{
    [SerializeField] private float damage;
    private int level;
    private void Start()
    {
        foreach (SerializableExtraItem item in ExtraItemsManager.actualSerializableItemList)
        {
            if (item.itemName == "Napalm")
            {
                if (item.ammount > 0)
                {
                    item.ammount -= 1;
                    level = item.itemLevel;
                    // Damage grows by 15% of its base per level, so 10 at level 2 becomes 13.
                    damage = damage + damage * 0.15f * level;
                    // Each TargetCollider gives two lists, ground and flying, and both are handled
                    // the same way.
                    for (int i = 0; i < TargetController.Instance.GetTargetColliders().Count; i++)
                    {
                        TargetCollider collider = TargetController.Instance.GetTargetColliders()[i];
                        for (int j = 0; j < collider.GetGroundTargets().Count; j++)
                        {
                            Zombie zombie = collider.GetGroundTargets()[j].GetComponent<Zombie>();
                            // Zombies that already carry a FiredDebuff child are skipped entirely,
                            // so they take no napalm damage.
                            if (zombie.GetComponentInChildren<FiredDebuff>() == null)
                            {
                                zombie.DecreaseHealth(damage);
                                zombie.DebuffZombie(DebuffState.IsOnFire);
                            }
                        }
                        for (int j = 0; j < collider.GetFlyingTargets().Count; j++)
                        {
                            Zombie zombie = collider.GetFlyingTargets()[j].GetComponent<Zombie>();
                            if (zombie.GetComponentInChildren<FiredDebuff>() == null)
                            {
                                zombie.DecreaseHealth(damage);
                                zombie.DebuffZombie(DebuffState.IsOnFire);
                            }
                        }

                    }
                    GameUIManager.Instance.UpdateItemCounter(item.itemName);
                    break;
                } else
                {
                    Destroy(gameObject);
                }
            }
        }
    }

}
