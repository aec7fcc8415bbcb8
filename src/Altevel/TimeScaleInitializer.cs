/*
 * Resets Time.timeScale to 1 on Awake, since a pause set earlier persists across scene loads.
 */
using UnityEngine;

namespace Altevel
{
	public class TimeScaleInitializer : MonoBehaviour 
	{
		public void Awake()
		{
			Time.timeScale = 1;
		}
	}
}
