/*
 * Pauses and resumes the game by setting the global Time.timeScale to 0 or 1, and IsPaused is true
 * only at exactly 0. ToMMSSmmm formats seconds as minutes, seconds and milliseconds.
 */
using Singleton;
using UnityEngine;

public class TimeManager : Singleton<TimeManager>
{
    public PlayerComponent PlayerComponent;

    public bool IsPaused
    {
        get
        {
            return Time.timeScale == 0f;
        }
    }

    public void Start()
    {
        Time.timeScale = 1.0f;
    }

    public void ChangePauseState()
    {
        if (IsPaused)
            ResetPause();
        else
            SetPause();
    }

    public void ResetPause()
    {
        Time.timeScale = 1.0f;
    }

    public void SetPause()
    {
        Time.timeScale = 0.0f;
    }

    public static string ToMMSSmmm(float time)
    {
        var itime = (int)time;
        // For example, 75.25 gives minute 1, second 15 and 250 ms, shown as "01:15.250".
        return string.Format("{0:00}:{1:00}.{2:000}",
                                      Mathf.FloorToInt(time / 60f),
                                      itime % 60f,
                                      (time - itime) * 1000f);
    }
}
