/*
 * Fits the main orthographic camera to the screen shape at startup: Start reads the aspect ratio,
 * and for each listed aspect band sets this object's x and y and the camera's orthographic size
 * from fixed values; otherwise it keeps the camera size and shifts only x.
 */
using UnityEngine;

public class CanvasScaler : MonoBehaviour {

    float screenHeightInWorldCoords, screenWidthInWorldCoords;

    void Start () {
        float ratio = Camera.main.aspect;
        // Any ratio below 1.34, portrait included, lands here, and the first matching band wins;
        // ratios between bands, such as 1.4, fall through to the else branch.
        if (ratio < 1.34f ) // 4:3
        {
            SetCameraPositionAndSize(2.04f, 2.5f, 8.29f);
        }
        else if (ratio > 1.49f && ratio < 1.51f) //3:2
        {
            SetCameraPositionAndSize(2.04f, 2.04f, 7.35f);
        }
        else if (ratio > 1.64f && ratio < 1.67f)
        {
            SetCameraPositionAndSize(1.2f, 1.33f, 7.1f);
        }
        else if (ratio > 1.59 && ratio < 1.61) // 1,6
        {
            SetCameraPositionAndSize(2.04f, 2.5f, 7.06f);
        }
        else if (ratio > 1.72f && ratio < 1.8f)
        {
            SetCameraPositionAndSize(1.5f, 1.06f, 6.6f);
        }
        else if (ratio > 1.69f && ratio < 1.71f)
        {
            SetCameraPositionAndSize(0.82f, 0.54f, 5.5f);
        }
        else if (ratio > 1.9f && ratio < 2.1f)
        {
            SetCameraPositionAndSize(1.5f, 0.47f, 5.81f);
        }
        else
        {
            screenHeightInWorldCoords = Camera.main.orthographicSize * 2;
            screenWidthInWorldCoords = screenHeightInWorldCoords * Camera.main.aspect;
            // With size 5 and aspect 2.5 the view is 25 units wide, so x becomes -9.2055 + 12.5 =
            // 3.2945.
            transform.position = new Vector3(-9.2055f + screenWidthInWorldCoords / 2f, transform.position.y, transform.position.z);
        }

        // Recomputed after the branches so both extents use the final orthographic size.
        screenHeightInWorldCoords = Camera.main.orthographicSize * 2;
        screenWidthInWorldCoords = screenHeightInWorldCoords * Camera.main.aspect;

    }

    void SetCameraPositionAndSize(float posX, float posY, float size)
    {
        // z is kept, so only x and y move.
        transform.position = new Vector3(posX, posY, transform.position.z);
        Camera.main.orthographicSize = size;
    }

}
