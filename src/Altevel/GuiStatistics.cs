/*
 * Shows live session statistics, rebuilt every 0.25 s from GameStatManager.SessionStatistic. On
 * disable it writes the same text to the first free Stats/StatsN.txt, but only if a Stats
 * directory exists. CalcAverage reads each StatsN.txt in turn with JsonUtility, folds the files
 * into a SessionStat by repeatedly halving, and writes the result to Stats/AvgStats.txt.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Altevel
{
	public class GuiStatistics : MonoBehaviour
	{
		public GameStatManager Stats;

		private Text text;

		private SessionStat ss
		{
			get { return Stats.SessionStatistic; }
		}

		private IEnumerator Start()
		{
			text = GetComponent<Text>();

			// One WaitForSeconds and one StringBuilder are reused on every pass; FillStringBuilder
			// clears the builder first.
			var wait = new WaitForSeconds(0.25f);
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				FillStringBuilder(sb);
				text.text = sb.ToString();
				yield return wait;
			}
		}

		private void FillStringBuilder(StringBuilder sb)
		{
			sb.Length = 0;
			sb.AppendLine("TIME PLAYED: " + ss.PlayTime);
			WriteKilledMobs(sb);
			sb.AppendLine("Bonuses picked: " + ss.BonusesPickedCount);
			sb.AppendLine("PerksUnlockedCount: " + ss.PerksUnlockedCount);
			sb.AppendLine("Covered distance: " + ss.CoveredDistance);
			sb.AppendLine("DamageReceivedAmount: " + ss.DamageReceivedAmount);
			sb.AppendLine("HealReceivedAmount: " + ss.HealReceivedAmount);
			WriteWeaponKills(sb);
			WriteSpawnedMobs(sb);
		}

		private void WriteWeaponKills(StringBuilder sb)
		{
			var names = Enum.GetNames(typeof(TypeOfWeapon));
			sb.AppendLine("********************");
			sb.AppendLine("Weapon Kills:");
			foreach (var usedWeaponDeadshot in ss.UsedWeaponDeadshots)
			{
			}
			sb.AppendLine("********************");
		}

		private void WriteKilledMobs(StringBuilder sb)
		{
			var names = Enum.GetNames(typeof(TypeOfMob));
			sb.AppendLine("********************");
			sb.AppendLine("Mobs KILLED:");
			foreach (var killedMob in ss.KilledMobs)
			{
				// names is indexed by the enum's numeric value, so TypeOfMob values must run 0, 1,
				// 2 and so on in declaration order.
				sb.AppendLine(names[(int)killedMob.Key] + "  " + killedMob.Value);
			}
			sb.AppendLine("TOTAL:  " + ss.KilledMobsCount);
			sb.AppendLine("********************");
		}

		private void WriteSpawnedMobs(StringBuilder sb)
		{
			var names = Enum.GetNames(typeof(TypeOfMob));
			sb.AppendLine("********************");
			sb.AppendLine("Mobs SPAWNED:");
			foreach (var spawnedMob in ss.SpawnedMobs)
			{
				sb.AppendLine(names[spawnedMob.Key] + "  " + spawnedMob.Value);
			}
			// The spawn total is summed from the dictionary here, while the kill total comes from
			// KilledMobsCount.
			sb.AppendLine("TOTAL:  " + ss.SpawnedMobs.Values.Sum());
			sb.AppendLine("********************");
		}

		private void OnDisable()
		{
			Save();
		}

		[ContextMenu("Save")]
		private void Save()
		{
			int i = 0;

			// The path is relative to the working directory; with no Stats folder nothing is
			// written.
			if (!System.IO.Directory.Exists("Stats"))
			{
				return;
			}

			// Finds the first unused index: if Stats0 to Stats2 exist, the text goes to
			// Stats3.txt.
			while (System.IO.File.Exists("Stats/Stats" + i + ".txt"))
			{
				i++;
			}

			StringBuilder sb = new StringBuilder();
			FillStringBuilder(sb);
			System.IO.File.WriteAllText("Stats/Stats" + i + ".txt", sb.ToString());
		}

		private void CalcAverage()
		{
			int i = 0;
			SessionStat avg = new SessionStat();

			if (!System.IO.Directory.Exists("Stats"))
			{
				return;
			}
				
			while (System.IO.File.Exists("Stats/Stats" + i + ".txt"))
			{				
				var stat = System.IO.File.ReadAllText("Stats/Stats" + i + ".txt");
				var sess = JsonUtility.FromJson<SessionStat>(stat);		

				foreach (var item in sess.KilledMobs)
				{
					// Each file after the first is averaged with the running value, so later files
					// weigh more: 8, 16 and 32 give 8, 12 and then 22.
					avg.KilledMobs[item.Key] += sess.KilledMobs[item.Key];
					if (i != 0)
					{
						avg.KilledMobs[item.Key] /= 2;
					}
				}
				foreach (var item in sess.UsedWeaponDeadshots)
				{
					avg.UsedWeaponDeadshots[item.Key] += item.Value;
					if (i != 0)
					{
						avg.UsedWeaponDeadshots[item.Key] /= 2;
					}
				}

				avg.BonusesPickedCount += sess.BonusesPickedCount;
				if (i != 0)
				{
					avg.BonusesPickedCount /= 2;
				}

				avg.PerksUnlockedCount += sess.PerksUnlockedCount;
				if (i != 0)
				{
					avg.PerksUnlockedCount /= 2;
				}

				avg.CoveredDistance += sess.CoveredDistance;
				if (i != 0)
				{
					avg.CoveredDistance /= 2;
				}

				avg.DamageReceivedAmount += sess.DamageReceivedAmount;
				if (i != 0)
				{
					avg.DamageReceivedAmount /= 2;
				}

				avg.HealReceivedAmount += sess.HealReceivedAmount;
				if (i != 0)
				{
					avg.HealReceivedAmount /= 2;
				}

				i++;
			}
			// The true argument makes the JSON indented.
			var avgJson = JsonUtility.ToJson(avg, true);
			
			System.IO.File.WriteAllText("Stats/AvgStats.txt", avgJson);
		}
	}
}
