using UnityEngine.UI;
using UnityEngine;

namespace Altevel
{
	public class GUI_Time : MonoBehaviour
	{
		const int SecInMin = 60;

		public Text TimeLabel;

		float time;

		/// <summary>
		/// While set, the label stays frozen at its last value.
		/// </summary>
		public bool IsPaused;

		public int Minutes;
		public int Seconds;
		public int Milliseconds;

		static char[] timeChars;
		static char[] numbersD1;

		void Start()
		{
			// проставили на начало время нулями
			TimeLabel.text = "00:00:000";
		}

		void Update()
		{
			// если на паузе - не делаем ничего
			if (IsPaused)
				return;

			// получили время от стат менеджера
			time = Singleton<GameStatManager>.Instance.SessionStatistic.PlayTime;

			// раскладываем получившееся время по слотам GUI
			int wholeSeconds = (int)time; // округленное до секунд время
			// For 75.5 s this gives 01:15:499.
			Minutes = Mathf.FloorToInt(time / SecInMin);
			Seconds = wholeSeconds % SecInMin;
			// Scaling by 999 instead of 1000 keeps the value below 999, so it always fits three
			// digits.
			Milliseconds = (int)((time - wholeSeconds) * 999);
			// выводим гуище
			TimeLabel.text = ToTimeString(Minutes, Seconds, Milliseconds);
		}

		static GUI_Time()
		{
			// One shared buffer is reused by every call; positions 2 and 5 keep the colons.
			timeChars = new[] { '0', '0', ':', '0', '0', ':', '0', '0', '0' };
			numbersD1 = new char[10];
			for (int i = 0; i < numbersD1.Length; i++)
			{
				numbersD1[i] = i.ToString("D1")[0];
			}
		}

		/// <summary>
		/// seconds must be 0..59, or the digit lookup goes out of range; 100 minutes or more
		/// widen the label past two minute digits.
		/// </summary>
		public static string ToTimeString(int minutes, int seconds, int milliseconds)
		{
			if (minutes > 99)
				return string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, milliseconds);

			int m1 = minutes / 10;
			int m2 = minutes - m1 * 10;

			int s1 = seconds / 10;
			int s2 = seconds - s1 * 10;

			int ms1 = milliseconds / 100;
			int ms2 = (milliseconds - ms1 * 100) / 10;
			int ms3 = milliseconds - ms2 * 10 - ms1 * 100;

			timeChars[0] = numbersD1[m1];
			timeChars[1] = numbersD1[m2];
			timeChars[3] = numbersD1[s1];
			timeChars[4] = numbersD1[s2];
			timeChars[6] = numbersD1[ms1];
			timeChars[7] = numbersD1[ms2];
			timeChars[8] = numbersD1[ms3];

			return new string(timeChars);
		}
	}
}
