namespace GameSystems
{
	using UnityEngine;

	public class PickupSoundManager : MonoBehaviour
	{
	}
}
