using UnityEngine;

/// <summary>
/// Spawner only: on the first physics step it creates five Shot pellets and removes itself.
/// </summary>
public class ShotgunBullet : Bullet
{
    [SerializeField]
    private GameObject shotPrefab;
    private float radius;
    private bool isShooted;

    protected override void Awake()
    {
        base.Awake();
        SoundManager.Instance.PlayWeapoOneShot(SoundManager.Instance.shotgunSound);
    }

    protected override void Start()
    {
        bulletPower = ActiveGun.Instance.GetGunPower();
    }

    private void FixedUpdate()
    {
        if (!isShooted)
        {
            // Each pellet lands within ±1.5 of the aim on both axes, a 3×3 square around the
            // target.
            for (int i = 0; i < 5; i++)
            {
                float x = UnityEngine.Random.Range(-1.5f, 1.5f);
                float y = UnityEngine.Random.Range(-1.5f, 1.5f);

                Vector3 newTarget = new Vector3(target.x + x, target.y + y, target.z);

                // Pellets start at the gun's current fire point, not at this object.
                GameObject newBullet = Instantiate(shotPrefab, ActiveGun.Instance.GetFirePoint(), Quaternion.identity);
                newBullet.GetComponent<Bullet>().SetTargetAndRotationAngle(newTarget);
            }
            isShooted = true;
            Destroy(gameObject);
        }
    }
}
