/*
 * Holds the game paused by setting the time scale to zero on every frame while enabled.
 */
using UnityEngine;

public class PauseLock : MonoBehaviour
{
    void Update()
    {
        Time.timeScale = 0;
    }
}
