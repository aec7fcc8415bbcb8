/*
 * Deactivates this component's own GameObject when DisableGameObject is called.
 */
using UnityEngine;

public class AnimationGameObjectDisabler : MonoBehaviour
{
	public void DisableGameObject()
	{
		gameObject.SetActive(false);
	}
}
