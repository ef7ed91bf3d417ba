using UnityEngine;

/// <summary>
/// Destroys the parent bullet when this child renderer goes off screen.
/// </summary>
public class SniperBulletHide : MonoBehaviour
{
    private void OnBecameInvisible()
    {
        Destroy(transform.parent.gameObject);
    }
}
