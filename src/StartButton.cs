/*
 * Fades in a cover image when the start button is clicked, then switches to EquipScreen.
 * LoadEquipScreen shows the cover, plays a click sound and starts the coroutine. The coroutine
 * loads the scene in the background and allows it to activate once the cover's alpha passes 0.9.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartButton : MonoBehaviour {

	public float transparencySpeed;
	[SerializeField]
	private Image transparencyStub;

	private AsyncOperation async;
	/// <summary>
	/// Starts at 0, not at the cover image's own alpha, so the first frame of the fade overwrites
	/// whatever alpha the cover had.
	/// </summary>
	private float transparency;
	public void LoadEquipScreen()
	{
	    transparencyStub.gameObject.SetActive(true);
		SoundManager.Instance.PlaySoundOneShot(SoundManager.Instance.clickSound);
	    StartCoroutine(Load());
	}

    IEnumerator Load()
    {
        async = SceneManager.LoadSceneAsync("EquipScreen");
        async.allowSceneActivation = false;

        // isDone stays false until activation is allowed, so the fade keeps running until the
        // alpha passes 0.9.
        while (!async.isDone)
        {
            transparency += Time.deltaTime * transparencySpeed;
            transparencyStub.color = new Color(transparencyStub.color.r, transparencyStub.color.g, transparencyStub.color.b, transparency);


            if (transparency > 0.9f)
            {
                async.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
