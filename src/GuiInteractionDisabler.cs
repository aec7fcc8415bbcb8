/*
 * Makes the cached Selectable non-interactable for a while: for EnableInteractableDelay seconds
 * after each enable, and for DisableTime seconds after each button click or toggle change. Each
 * period runs as its own coroutine that turns interaction off, waits, and turns it back on. If
 * periods overlap, the first one to finish re-enables the control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuiInteractionDisabler : Altevel.AutocacheBehaviour<Selectable>
{
	public float DisableTime;
	public float EnableInteractableDelay;

	void Start()
	{
		if(cachedComponent is Toggle)
		{
			((Toggle)cachedComponent).onValueChanged.AddListener(x =>
			{
				Disable();
			});
		}

		if (cachedComponent is Button)
		{
			((Button)cachedComponent).onClick.AddListener(Disable);
		}
	}

	void OnEnable()
	{
		StartCoroutine(InteractableDelayCoroutine(EnableInteractableDelay));
	}

	public void Disable()
	{
		StartCoroutine(InteractableDelayCoroutine(DisableTime));
	}

	public IEnumerator InteractableDelayCoroutine(float time)
	{
		cachedComponent.interactable = false;
		yield return new WaitForSeconds(time);
		cachedComponent.interactable = true;
	}
}
