using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On the perk popup: when the player has not chosen within Delay seconds of real time (the game
/// is paused), presses the button of one of the offered perks at random.
/// </summary>
public class GuiPerksAutoSelect : MonoBehaviour
{
    public float Delay = 5f;

    private void OnEnable()
    {
        StartCoroutine(AutoSelect());
    }

    private IEnumerator AutoSelect()
    {
        var wait = new WaitForSecondsRealtime(Delay);
        while (true)
        {
            yield return wait;
            var offered = GetComponentsInChildren<Button>();
            if (offered.Length > 0)
            {
                offered[Random.Range(0, offered.Length)].onClick.Invoke();
            }
        }
    }
}
