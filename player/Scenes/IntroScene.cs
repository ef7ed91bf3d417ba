/*
 * Builds the intro. Four comic frames share one rect, and only the first starts active. A black
 * fade stub starts fully transparent over them. ComicsScript receives the frames, the stub and a
 * transparency speed of 2, and the Skip button calls its SkipIntro.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Intro: four comic frames in turn, a fade stub and the Skip button.</summary>
public static class IntroScene
{
    public static void Build()
    {
        Make.Camera();
        Transform canvas = Make.Canvas();
        GameObject comic = Make.Ui("Comic", canvas, 0, 0, 1600, 1080);
        Make.Add<ImageScalerForIpadIntro>(comic);
        Image[] frames = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            frames[i] = Make.Image("ComicFrame" + (i + 1), comic.transform, 0, 0, 1600, 1080);
            frames[i].gameObject.SetActive(i == 0);
        }
        Image stub = Make.Image("FadeStub", canvas, 0, 0, 1920, 1080);
        // Alpha 0 leaves the stub invisible until it is faded in.
        stub.color = new Color(0, 0, 0, 0);
        ComicsScript script = Make.Add<ComicsScript>(new GameObject("Comics"),
            "intro0", frames[0].gameObject, "intro1", frames[1].gameObject, "intro2", frames[2].gameObject,
            "intro3", frames[3].gameObject, "stub", stub, "transparencySpeed", 2f);
        Button skip = Make.Button("SkipButton", canvas, "SKIP", 800, -480, 220, 80, script.SkipIntro);
        // Translates the Skip label with MainScreenTranslator.
        Make.Add<MainScreenTranslator>(skip.GetComponentInChildren<Text>().gameObject);
    }
}
