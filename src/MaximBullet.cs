using UnityEngine;

/// <summary>
/// An AK47Bullet whose target is scattered by up to ±1 on x and y after the base has set the
/// rotation, so the sprite angle follows the unscattered aim.
/// </summary>
public class MaximBullet : AK47Bullet
{
    public override void SetTargetAndRotationAngle(Vector3 target)
    {
        base.SetTargetAndRotationAngle(target);
        this.target = new Vector3(target.x + Random.Range(-1.0f, 1.0f), target.y + Random.Range(-1.0f, 1.0f), target.z);
    }
}
