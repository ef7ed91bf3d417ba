/*
 * A collectable bonus that jumps up from its spawn point, lands at a random ground height and
 * disappears after liveTime seconds unless clicked. It works like AirBonus, but in one case of
 * four it becomes a clip of ammunition for a gun in any slot except the first, with gold as the
 * fallback when those slots are empty. Collecting it adds the gun's clip capacity to that gun's
 * stored ammo. It then refreshes either the active gun or that gun's counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class KillBonus : MonoBehaviour
{
    [SerializeField]
    private float flyDuration, liveTime;
    [SerializeField]
    private int reward;

    private Vector3 initialPosition, initialVelocity;
    private float timer;
    private bool isMovingStarts;

    private List<string> availableGuns;
    private bool isBullets;
    private GunType gunType;

    private Vector3 groundPosition;
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
        availableGuns = new List<string>();
        // Only 0 of the values 0 to 3 tries for ammunition. The animator is switched off first so
        // the coin animation cannot overwrite the bullet sprite, and SetBulletGunType turns it
        // back on if it falls back to gold.
        int randomBonus = Random.Range(0, 4);//Monye/bullets spawn rate - 1/4 to spawn bullets if posibal
        print("Random Bullet = " + randomBonus);
        if (randomBonus == 0)
        {
            animator.enabled = false;
            SetBulletGunType();
        }
        else
        {
            animator.SetTrigger("Coin");
        }
    }

    private void FixedUpdate()
    {
        timer += Time.deltaTime;
        if (!isMovingStarts)
        {
            // The starting velocity is computed once, on the first physics step. When SetPosition
            // has run before that step, the object is at initialPosition, so there is no
            // horizontal motion and the upward speed is 5·flyDuration. For flyDuration 0.8 the
            // speed is 4, the peak is 0.8 units up at t = 0.4, and the bonus is back at its start
            // height at t = 0.8.
            float initialVelocityX = (initialPosition.x - transform.position.x) / flyDuration;
            float initialVelocityY = (initialPosition.y + 5f * flyDuration * flyDuration - transform.position.y) / flyDuration;
            initialVelocity = new Vector3(initialVelocityX, initialVelocityY, 0);
            isMovingStarts = true;
        }

        float currentCoordX = initialPosition.x + initialVelocity.x * timer;
        float currentCoordY = initialPosition.y + initialVelocity.y * timer - 5f * timer * timer;
        transform.position = new Vector3(currentCoordX, currentCoordY, 0);

        // The ground pin applies only from 95% of flyDuration on, so crossing the ground line
        // early in the arc is ignored. After that it is applied again every step, because the
        // formula keeps descending.
        if (transform.position.y <= groundPosition.y && timer > flyDuration * 0.95f)
        {
            transform.position = groundPosition;
        }
        if (timer > liveTime)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if(Input.GetMouseButtonDown(0))
        {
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
        if (!isBullets)
        {
            MoneyAndMainFenceManager.gold += reward;
            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.coinTaken);
            Destroy(gameObject);
        }
        else
        {
            // The gun is found by name among the saved parameters, then its clip capacity is found
            // by type in the base list. For example, 45 stored rounds and a 30-round clip give 75.
            foreach (ChangeableGunsParams chGun in GunManager.actualChangeableGunsParams)
            {
                GunType chType = UtilityManager.Instance.StringToGunType(chGun.gunName);
                if (gunType == chType)
                {
                    foreach (BaseGunParameters baseGun in BaseGunsParametersList.Instance.GetBaseGunsParameters())
                    {
                        if (gunType == baseGun.gunType)
                        {
                            chGun.ammoAmmount += baseGun.clipCapacity;
                            // For the gun in hand, the live ammo count is replaced as well and the
                            // active counter is refreshed. For any other gun, only that gun's
                            // counter is set.
                            if (gunType == ActiveGun.Instance.GetGunName())
                            {
                                ActiveGun.Instance.SetAmmoAmount(chGun.ammoAmmount);
                                GameUIManager.Instance.UpdateAmmoCounter();
                            }
                            else
                            {
                                GameUIManager.Instance.UpdateAmmoCounter(gunType.ToString(), chGun.ammoAmmount);
                            }
                            SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.reloadSound);
                            // Destroy is deferred to the end of the frame, so both loops finish
                            // and every match is credited.
                            Destroy(gameObject);
                        }
                    }
                }
            }
        }
    }

    private void SetBulletGunType()
    {
        // Slot 0 is never offered. A gun held in several slots is added once per slot, so it is
        // picked more often.
        for (int i = 1; i < GunManager.gunsInSlots.Length; i++)//initial 1 - exclude Pistol
        {
            if(GunManager.gunsInSlots[i] != string.Empty && GunManager.gunsInSlots[i] != null)
            {
                availableGuns.Add(GunManager.gunsInSlots[i]);
            }
        }
        if(availableGuns.Count == 0)
        {
            isBullets = false;
            animator.enabled = true;
            animator.SetTrigger("Coin");
            return;
        }
        isBullets = true;
        string gun = availableGuns[Random.Range(0, availableGuns.Count)];
        gunType = UtilityManager.Instance.StringToGunType(gun);

        SetBulletImage(gunType);
        
    }

    private void SetBulletImage(GunType gunType)
    {
        ImageBulletList gunImages = GetComponent<ImageBulletList>();
        switch (gunType)
        {
            case GunType.Shotgun:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.shotgunBullet;
                break;
            case GunType.AK47:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.ak47Bullet;
                break;
            case GunType.Bazooka:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.bazookaBullet;
                break;
            case GunType.ATRifle:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.ATRifleBullet;
                break;
            case GunType.Flamethrower:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.flamethrowerBullet;
                break;
            case GunType.SniperRifle:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.sniperBullet;
                break;
            case GunType.FreezingGun:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.freezeBullet;
                break;
            case GunType.Maxim:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.maximBullet;
                break;
            case GunType.Laser:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.laserBullet;
                break;
            case GunType.Tesla:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.teslaBullet;
                break;
            case GunType.GraviGun:
                GetComponentInChildren<SpriteRenderer>().sprite = gunImages.graviBullet;
                break;
        }
        // The first child is scaled to 1.3 for every gun, and a gun type with no case keeps its
        // current sprite.
        Transform child = transform.GetChild(0);//Image
        child.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }
}
