/*
 * Analytics unit in which each event method formats its arguments into one message and passes it
 * to Debug.Log behind an "Analytics: " prefix.
 */
using UnityEngine;

/// <summary>
/// Analytics unit; with no analytics service each event is only logged.
/// </summary>
public class SUAnalytics : BaseSUUnit
{
    void Log(string message)
    {
        Debug.Log("Analytics: " + message);
    }

    public void LastLogin()
    {
        Log("LastLogin");
    }

    public void LevelRetry(int level)
    {
        Log("LevelRetry " + level);
    }

    public void LevelComplete(int level)
    {
        Log("LevelComplete " + level);
    }

    public void LevelFailed(int level)
    {
        Log("LevelFailed " + level);
    }

    public void DailyReward()
    {
        Log("DailyReward");
    }

    public void FreeBooster(string source)
    {
        Log("FreeBooster " + source);
    }

    public void Rating(int star, string action)
    {
        // Rating(5, "ok") logs "Analytics: Rating 5 ok".
        Log("Rating " + star + " " + action);
    }
}
