/*
 * Freezing blast that plays its sound, lasts 0.5 s, and damages each zombie entering its trigger,
 * dealing a third to armored ones.
 */
using UnityEngine;

public class FreezeExploison : MonoBehaviour
{
    [SerializeField]
    private float freezeTime;

    private float exploisonPower;

    private void Start()
    {
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.freezeExploisonSound);
        Destroy(gameObject, 0.5f);
    }

    /// <summary>
    /// Called by FreezeBullet right after spawning, before the first trigger.
    /// </summary>
    public void SetExploisonPower(float power)
    {
        exploisonPower = power;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Zombie>())
        {
            Zombie zombie = collision.gameObject.GetComponent<Zombie>();
            if (zombie.GetArmorStatus())
            {
                zombie.DecreaseHealth(exploisonPower / 3);
            }
            else
            {
                zombie.DecreaseHealth(exploisonPower);
            }
            
            // Every zombie touched is frozen, regardless of armor.
            zombie.DebuffZombie(DebuffState.Freezed);                      
        }
    }
}
