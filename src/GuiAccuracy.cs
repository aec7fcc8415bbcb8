/*
 * Shows shot accuracy as a percentage, using the SessionStat passed in through
 * LevelDataTransferer.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiAccuracy : MonoBehaviour
{
	private void Start()
	{
		var text = GetComponent<Text>();
		var stat = Altevel.LevelDataTransferer.GetValueByKey("SessionStat") as Altevel.SessionStat;
		// For example, 30 hits from 40 shots gives 75; the next line keeps the result within 0 to
		// 100.
		int procents = Mathf.RoundToInt(stat.HitsCount / (float)stat.BulletShots * 100);
		procents = Mathf.Clamp(procents, 0, 100);
		text.text = procents + "%";
	}
}
