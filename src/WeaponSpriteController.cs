/*
 * Switches between weapon objects with number keys, and drives the active weapon's animator and
 * attack sound from the player's IsFiring. It needs a PlayerSpriteComponent on the same object and
 * a non-empty Weapons list.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponSpriteController : MonoBehaviour
{
	public GameObject CurrentActiveObject;
	public List<GameObject> Weapons;
	private PlayerSpriteComponent player;
	public int keyIndex = 0;

// Use this for initialization
	void Start()
	{
		CurrentActiveObject = Weapons[0];
		player = GetComponent<PlayerSpriteComponent>();
	}

	private GameObject GetGameObject(int index)
	{
		if (index >= Weapons.Count)
		{
			return null;
		}

		return Weapons[index];
	}

	// Update is called once per frame
	void Update()
	{
		// This frame's typed characters are parsed as one number, so pressing 2 selects
		// Weapons[2]. An index equal to Count gets null from GetGameObject and changes nothing.
		bool isNumber = int.TryParse(Input.inputString, out keyIndex);
		if (isNumber)
		{
			if (keyIndex >= 0 && keyIndex <= Weapons.Count)
			{
				var targetGO = GetGameObject(keyIndex);
				if (targetGO)
				{
					CurrentActiveObject.SetActive(false);
					targetGO.SetActive(true);
					CurrentActiveObject = targetGO;
				}
			}
		}
		CurrentActiveObject.GetComponent<Animator>().SetBool("isFiring", player.IsFiring);
		CurrentActiveObject.GetComponent<Animator>().SetInteger("NumberGun", Weapons.IndexOf(CurrentActiveObject));

		AudioSource attackAudio = CurrentActiveObject.GetComponent<AudioSource>();
		// The sound restarts only after it has finished, so holding fire repeats it back to back.
		if (player.IsFiring && !attackAudio.isPlaying)
		{
			attackAudio.Play();
		}
	}
}
