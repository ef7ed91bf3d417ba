/*
 * Holds four assistant sprites as public fields for other scripts to read, and has no logic of its
 * own.
 */
using UnityEngine;

public class ImageAssistantList : MonoBehaviour
{
    public Sprite shmieser;
    public Sprite freeze;
    public Sprite grenade;
    public Sprite antiAir;
}
