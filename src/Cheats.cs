using System.Linq;
using Altevel;

/// <summary>
/// Developer shortcuts: the player's invulnerability, and the current mission completed at once.
/// </summary>
public class Cheats : Singleton<Cheats>
{
    public bool IsInvulnerable
    {
        get { return Singleton<Player>.Instance.IsInvulnerable; }
        set { Singleton<Player>.Instance.IsInvulnerable = value; }
    }

    public void CompleteMissionNow()
    {
        foreach (var task in FindObjectsOfType<MissionTask>().Where(task => !task.IsAdditional))
        {
            task.State = StateOfTask.Completed;
        }
    }
}
