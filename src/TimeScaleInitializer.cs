/*
 * Restores normal game speed when this object wakes, since Time.timeScale is global.
 */
using UnityEngine;

public class TimeScaleInitializer : MonoBehaviour
{
    public void Awake()
    {
        Time.timeScale = 1f;
    }
}
