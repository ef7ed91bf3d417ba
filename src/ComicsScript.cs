/*
 * Plays a four-panel intro comic and then opens the MainScreen scene, either on a timer or through
 * a skip that fades in a cover image first. Update works through the panels with one shared timer:
 * panel 0 stays for 7 s, panels 1 and 2 for 5 s each, and the last panel for 4 s before a blocking
 * scene load. SkipIntro starts a background load and holds back its activation. A coroutine then
 * raises the stub's alpha each frame and allows activation once the alpha passes 0.9.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ComicsScript : MonoBehaviour
{
    [SerializeField]
    private GameObject intro0;
    [SerializeField]
    private GameObject intro1;
    [SerializeField]
    private GameObject intro2;
    [SerializeField]
    private GameObject intro3;
    [SerializeField]
    private Image stub;
    [SerializeField]
    private float transparencySpeed;


    private float timer;
    private int currentFrame;

    private float transparency;

    private AsyncOperation async;

    void Awake()
    {
        currentFrame = 0;
        // The fade starts from the alpha the stub was given in the scene, not from zero.
        transparency = stub.color.a;
    }

	void Update ()
	{
	    timer += Time.deltaTime;

        switch (currentFrame)
	    {
            case 0:
                // The timer is reset on every panel change, so each threshold counts from when
                // that panel appeared.
                if (timer >= 7)
	            {
	                intro0.SetActive(false);
	                intro1.SetActive(true);
                    timer = 0;
	                currentFrame = 1;
	            }
	            break;

	        case 1:
	            if (timer >= 5)
	            {
	                intro1.SetActive(false);
	                intro2.SetActive(true);
	                timer = 0;
	                currentFrame = 2;
	            }
	            break;

	        case 2:
	            if (timer >= 5)
	            {
	                intro2.SetActive(false);
	                intro3.SetActive(true);
	                timer = 0;
	                currentFrame = 3;
	            }
	            break;

	        case 3:
	            // The timer is not reset here, so LoadScene is called again on each frame until
	            // the scene changes.
	            if (timer >= 4)
	            {
	                SceneManager.LoadScene("MainScreen");
	            }
	            break;
        }
	}

    public void SkipIntro()
    {
        async = SceneManager.LoadSceneAsync("MainScreen");
        StartLoading();
    }


    private void StartLoading()
    {
        async.allowSceneActivation = false;
        StartCoroutine(StartLoadingStub());
    }

    IEnumerator StartLoadingStub()
    {
        // While allowSceneActivation is false, Unity keeps isDone false, so this loop runs at
        // least until the alpha passes 0.9. For example, with transparencySpeed 2 and a starting
        // alpha of 0, that takes about 0.45 s.
        while (!async.isDone)
        {
            transparency += Time.deltaTime * transparencySpeed;
            stub.color = new Color(stub.color.r, stub.color.g, stub.color.b, transparency);


            if (transparency > 0.9f)
            {
                async.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
