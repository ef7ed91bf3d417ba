/*
 * Stores ten item sprites in public inspector fields and contains no logic of its own.
 */
using UnityEngine;

public class ImageItemList : MonoBehaviour
{
    public Sprite blitz;
    public Sprite repair;
    public Sprite napalm;
    public Sprite fence;
    public Sprite electricFence;
    public Sprite mine;
    public Sprite monkeyFighter;
    public Sprite kamikaze;
    public Sprite airStrike;
    public Sprite spikes;
}
