/*
 * Draws a wave timeline of width timeLineWidth that runs right to left. Start adds up
 * WavesManager.waveDelay to get the total spawn time, then places a label at each wave's
 * cumulative time, scaled to the width and made negative. Update moves the counter the same way
 * using WavesManager.totalTime until that time passes the total.
 */
using UnityEngine;

public class TimeLine : MonoBehaviour {
    [SerializeField]

    private GameObject waveCounter;
    [SerializeField]
    private GameObject waveLabelPrefab;
    private float totalSpawningTime;
    private float timeLineWidth;
    private RectTransform counterRectTransform;

    void Start ()
	{
	    timeLineWidth = GetComponent<RectTransform>().sizeDelta.x;
	    counterRectTransform = waveCounter.GetComponent<RectTransform>();
	    float sumTime = 0;

        // The total must be complete before any label is placed, because every position is divided
        // by it.
        foreach (int waveDuration in WavesManager.waveDelay)
        {
            totalSpawningTime += waveDuration;
        }

	    foreach (int waveDuration in WavesManager.waveDelay)
	    {
	        sumTime += waveDuration;

	        GameObject label = Instantiate(waveLabelPrefab);
	        label.transform.SetParent(transform, false);
	        // For example, with width 300 and delays 10, 20 and 30, the total is 60 and the labels
	        // go at x = -50, -150 and -300.
	        label.GetComponent<RectTransform>().anchoredPosition = new Vector2((timeLineWidth / totalSpawningTime) * sumTime * -1, 0);
	    }
	}
	
	void Update ()
	{
	    // Once totalTime passes the total, the counter stops being updated and stays at its last
	    // position near the timeline's left end.
	    if (WavesManager.totalTime <= totalSpawningTime)
	    {
	        counterRectTransform.anchoredPosition = new Vector2((timeLineWidth / totalSpawningTime) * WavesManager.totalTime * -1, counterRectTransform.anchoredPosition.y);
        }
	}
}
