/*
 * On screens narrower than about 4:3 (below 1.34), sets this intro image to a fixed 895×600 size
 * so it fits.
 */
using UnityEngine;

public class ImageScalerForIpadIntro : MonoBehaviour
{
    void Awake()
    {
        float aspect = Camera.main.aspect;

        if (aspect < 1.34f)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(895f, 600f);
        }
    }
}
