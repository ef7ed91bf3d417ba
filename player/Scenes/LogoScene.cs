using UnityEngine;
using UnityEngine.UI;

/// <summary>Logo: the logo picture fades out while the next scene loads.</summary>
public static class LogoScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Canvas();
        Make.Image("Background", canvas, 0, 0, 1920, 1080).color = Color.black;
        Image logo = Make.Image("Logo", canvas, 0, 0, 800, 600);
        Make.Add<GoblinLogo>(logo.gameObject, "transparencySpeed", 0.5f);
    }
}
