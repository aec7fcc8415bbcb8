/*
 * Passes the movement module's speed through unchanged for a steady pace.
 */
using UnityEngine;

namespace Altevel
{
	public class ConstantSpeedMover : MoverBase
	{
	    public override float MoveSpeedFunction(float speed)
	    {
	        return speed;
	    }
	}
}
