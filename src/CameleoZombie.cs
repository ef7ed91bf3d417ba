using UnityEngine;

/// <summary>
/// Walks 2 to 3 units, fades out, jumps 2 to 3 units further left to a random ground y, then fades
/// back in.
/// </summary>
public class CameleoZombie : Zombie
{
    [SerializeField]
    private float fadeSpeed;
    private float moveOffsetX;
    private Vector3 teleportationDestanationPoint;
    private _2dxFX_NewTeleportation teleportationAnimation;

    protected override void Start()
    {
        base.Start();
        teleportationAnimation = GetComponentInChildren<_2dxFX_NewTeleportation>();
        teleportationAnimation._Fade = 0.0f;
        // Parameters are set after base.Start so they replace any defaults set there.
        SetZombieParameters(1.5f, 6.0f, 10.0f, 7.0f, false, false, false);

        SetTeleportationPoint();
    }

    protected override void ZombieMoves()
    {
        base.ZombieMoves();
        if (transform.position.x <= moveOffsetX)
        {
            // The collider is switched off during teleport, so the zombie cannot be hit while
            // fading.
            SetTeleportationDestanationPoint();
            GetComponent<BoxCollider2D>().enabled = false;
            zombieState = ZombieState.Teleporting;
        } 
    }

    protected override void ZombieTeleporting()
    {
        // The only exit to Dying during teleport.
        if (health <= 0)
        {
            zombieState = ZombieState.Dying;
            return;
        }

        if (transform.position != teleportationDestanationPoint)
        {
            teleportationAnimation._Fade += Time.deltaTime * fadeSpeed;
            // Fade is clamped at 1 and the position jumps only when the zombie is fully invisible.
            if (teleportationAnimation._Fade >= 1.0f)
            {
                teleportationAnimation._Fade = 1.0f;
                transform.position = teleportationDestanationPoint;
            }
        }
        else
        {
            teleportationAnimation._Fade -= Time.deltaTime * fadeSpeed;
            // Fade is clamped at 0 and the collider and walking return only when the zombie is
            // fully visible.
            if (teleportationAnimation._Fade <= 0.0f)
            {
                teleportationAnimation._Fade = 0.0f;
                GetComponent<BoxCollider2D>().enabled = true;
                SetTeleportationPoint();
                zombieState = ZombieState.Moving;
            }
        }
    }

    private void SetTeleportationPoint()
    {
        float distance = Random.Range(2f, 3f);
        moveOffsetX = transform.position.x - distance; 

        // An exact float match with the contact point is rare; when it happens the trigger point
        // moves 0.5 to the right.
        if(MainBarrier.Instance.GetRightContactPointCoordX() == moveOffsetX)
        {
            moveOffsetX += 0.5f;
        }
    }

    private void SetTeleportationDestanationPoint()
    {
        float destanationPointX = transform.position.x - Random.Range(2f, 3f);

        // The landing point is clamped so the collider's left edge never passes the barrier's
        // right contact point.
        if (destanationPointX <= MainBarrier.Instance.GetRightContactPointCoordX() + GetComponent<BoxCollider2D>().size.x / 2)
        {
            destanationPointX = MainBarrier.Instance.GetRightContactPointCoordX() + GetComponent<BoxCollider2D>().size.x / 2;
        }

        float destanationPointY = CoordinatesManager.Instance.RandomGroundCoordinateY(GetComponent<BoxCollider2D>());

        teleportationDestanationPoint = new Vector3(destanationPointX, destanationPointY, 0);
    }
}
