/*
 * Prints a time-cheat message to the console when TimeCheatDetected is called.
 */
using UnityEngine;

public class TimeTest : MonoBehaviour
{
    public void TimeCheatDetected()
    {
        print("TIME CHEAT!!!!!!!!!!");
    }
}
