/*
 * Measures how many seconds pass between Start and a GetDelta call, using time fetched from an
 * online time server, and prints the result to the console.
 */
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

public class TestDeltaTime : MonoBehaviour {

    private double startTime;

	void Start () {
        startTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
	}

    public void GetDelta()
    {
        double newTime = TimeCheatingDetector.GetOnlineTime("pool.ntp.org");
        // The difference is cast to int before the integer division by 1000, so it is treated as
        // milliseconds and rounded down. For example, 2500 prints 2.
        print("Seconds = " + (int)(newTime - startTime) / 1000);
    }
}
