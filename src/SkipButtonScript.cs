/*
 * Loads MainScreen at once, blocking, with no fade or background loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SkipButtonScript : MonoBehaviour {
	public void SkipIntro()
	{
        SceneManager.LoadScene("MainScreen");
    }
}
