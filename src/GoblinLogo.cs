/*
 * Fades the logo image out while the next scene loads in the background. That scene is Intro when
 * the SkipIntroOff pref is 0 or unset, and MainScreen otherwise. The scene is only activated once
 * the image alpha falls below 0.1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoblinLogo : MonoBehaviour {

    [SerializeField]
    private float transparencySpeed;

    private AsyncOperation async;
    private Image image;
    private float transparency;

    private void Start()
    {
        image = GetComponent<Image>();
        transparency = image.color.a;
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // GetInt returns 0 for a key that was never saved, so a fresh install always plays the
        // intro.
        if (PlayerPrefs.GetInt("SkipIntroOff") == 0)
        {
            async = SceneManager.LoadSceneAsync("Intro");
            async.allowSceneActivation = false;
        }
        else
        {
            async = SceneManager.LoadSceneAsync("MainScreen");
            async.allowSceneActivation = false;
        }

        // For example, starting from alpha 1 with transparencySpeed 0.5, the scene activates after
        // about 1.8 s.
        while (!async.isDone)
        {
            transparency -= Time.deltaTime * transparencySpeed;
            image.color = new Color(image.color.r, image.color.g, image.color.b, transparency);


            if (transparency < 0.1f)
            {
                async.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
