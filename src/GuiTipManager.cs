/*
 * Shows exactly one random child tip each time it is enabled, hiding all the others first.
 */
using UnityEngine;

public class GuiTipManager : MonoBehaviour {
    private void OnEnable()
    {
        DisableAllTips();
        // The object needs at least one child, and the index ranges from 0 to childCount - 1.
        var tipID = Random.Range(0, transform.childCount);
        var tip = transform.GetChild(tipID).gameObject;
        tip.SetActive(true);
    }

    private void DisableAllTips()
    {
        var amount = transform.childCount;
        for (var i = 0; i < amount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
