/*
 * Lazily caches the object's Rigidbody2D and Collider2D on first access.
 */
using UnityEngine;

public class DynamicIngameComponent : MonoBehaviour
{
	private Rigidbody2D body;
	public Rigidbody2D Body
	{
		get
		{
			// ReferenceEquals skips Unity's overloaded null check, so a cached component is kept
			// after it is destroyed. A missing component is looked up again on every access.
			if (object.ReferenceEquals(body, null))
			{
				body = GetComponent<Rigidbody2D>();
			}

			return body;
		}
	}

	private Collider2D colliderBase;
	public Collider2D Collider
	{
		get
		{
			if (object.ReferenceEquals(colliderBase, null))
			{
				colliderBase = GetComponent<Collider2D>();
			}
			
			return colliderBase;
		}
	}

	private CircleCollider2D circleCollider;
	public CircleCollider2D CircleCollider
	{
		get
		{
			if (object.ReferenceEquals(circleCollider, null))
			{
				circleCollider = Collider as CircleCollider2D;
			}
			
			return circleCollider;
		}
	}
}
