/*
 * A plain container of twelve public bullet sprites set in the inspector. It has no behaviour of
 * its own, so whatever reads it decides which sprite goes with which gun.
 */
using UnityEngine;

public class ImageBulletList : MonoBehaviour
{
    public Sprite magnumBullet;
    public Sprite shotgunBullet;
    public Sprite ak47Bullet;
    public Sprite bazookaBullet;
    public Sprite ATRifleBullet;
    public Sprite flamethrowerBullet;
    public Sprite sniperBullet;
    public Sprite freezeBullet;
    public Sprite maximBullet;
    public Sprite laserBullet;
    public Sprite teslaBullet;
    public Sprite graviBullet;
}
