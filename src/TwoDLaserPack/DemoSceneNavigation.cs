/*
 * Hooks a button so that each click loads the next scene in build order, and goes back to scene 0
 * after the last scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace TwoDLaserPack
{
	public class DemoSceneNavigation : MonoBehaviour
	{

		public Button buttonNextDemo;

		// Use this for initialization
		void Start ()
		{
			buttonNextDemo.onClick.AddListener (OnButtonNextDemoClick);
		}

		void OnButtonNextDemoClick ()
		{
			Scene tCurScene = SceneManager.GetActiveScene ();
			int tCurSceneInd = tCurScene.buildIndex;
			int tTotalScenes = SceneManager.sceneCountInBuildSettings;

			// With 4 scenes in the build, indices 0 to 2 move up by one, and index 3 wraps around
			// to 0.
			if (tCurSceneInd < tTotalScenes - 1) {
				SceneManager.LoadScene (tCurSceneInd + 1);
			} else {
				SceneManager.LoadScene (0);
			}
		}

		// Update is called once per frame
		void Update ()
		{

		}
	}
}
