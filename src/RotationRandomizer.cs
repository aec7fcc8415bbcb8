/*
 * Gives the object a random Z rotation in multiples of Step.
 */
using UnityEngine;

public class RotationRandomizer : MonoBehaviour
{
    public float Step = 1;

	void Start ()
	{
	    // With Step 90 and a roll of 7, 630 % 360 gives 270.
	    var angle = (Step * Random.Range(0, 360)) % 360;
	    transform.Rotate(0, 0, angle);
	}
}
