/*
 * On screens narrower than about 4:3 (aspect 1.333 is below 1.34), gives this UI element a fixed
 * smaller size.
 */
using UnityEngine;

public class ImageScalerForIpad : MonoBehaviour {
	void Awake ()
	{
	    float aspect = Camera.main.aspect;

	    if (aspect < 1.34f)
	    {
	        GetComponent<RectTransform>().sizeDelta = new Vector2(201.4f, 131f);
	    }
	}
}
