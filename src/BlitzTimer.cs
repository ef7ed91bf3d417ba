/*
 * A countdown label for Blitz that stays hidden until Activate and is hidden again by Deactivate.
 * While it shows, the EventTrigger on a parent is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlitzTimer : MonoBehaviour {

    public static BlitzTimer Instance;

    private void Awake()
    {
        Instance = this;
        GetComponent<Text>().enabled = false;
    }

    public void Activate()
    {
        GetComponentInParent<UnityEngine.EventSystems.EventTrigger>().enabled = false;
        GetComponent<Text>().enabled = true;
    }

    public void RenderTimer(float time)
    {
        // Rounding up shows 3 when 2.1 seconds are left, and 1 for any time above zero up to one
        // second.
        int timer = Mathf.CeilToInt(time);
        GetComponent<Text>().text = timer.ToString();
    }

    public void Deactivate()
    {
        GetComponentInParent<UnityEngine.EventSystems.EventTrigger>().enabled = true;
        GetComponent<Text>().enabled = false;
    }
}
