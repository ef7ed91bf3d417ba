using UnityEngine;

/// <summary>
/// Singleton set in Awake; the last instance to wake wins.
/// </summary>
public class DebuffsImagesHolder : MonoBehaviour
{
    public static DebuffsImagesHolder Instance;

    public Sprite firedDebuff;
    public Sprite freezedDebuff;
    public Sprite poisonedDebuff;

    private void Awake()
    {
        Instance = this;
    }
}
