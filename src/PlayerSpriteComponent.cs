/*
 * Moves the player from axis input, reports the speed to the animator, turns the graphics by the
 * mouse position, and sets IsFiring while the left mouse button is held.
 */
using UnityEngine;

public class PlayerSpriteComponent : MonoBehaviour
{
	public bool IsFiring;
	public float Speed;
	public Transform RotatableGraphics;
	private float rotationZ;
	private Vector2 up;
	private Rigidbody2D body;
	public Animator anim;

	void Start()
	{
		body = GetComponent<Rigidbody2D>();
	}

	void Update()
	{
		//setting position

		var horizontal = Input.GetAxis("Horizontal");
		var vertical = Input.GetAxis("Vertical");

		if (horizontal != 0f || vertical != 0f)
		{
			// Normalizing gives full speed for any nonzero input, on diagonals as well; (0.3, 0)
			// becomes (1, 0) times Speed.
			var moveVector = new Vector2(horizontal, vertical).normalized;
			body.velocity = moveVector * Speed;
		}
		else
		{
			body.velocity = Vector2.zero;
		}
		
		anim.SetFloat("Speed", body.velocity.magnitude);

		// setting rotation
		
		var mousePos = Input.mousePosition;
		var worldPos = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, transform.position.z));
		worldPos.Set(worldPos.x, worldPos.y, 0f);

		// This points from the cursor to the player, so the graphics' up axis faces away from the
		// cursor.
		var dir = -worldPos + transform.position;
		dir.Set(dir.x, dir.y, transform.position.z);
		RotatableGraphics.up = dir;

		IsFiring = Input.GetKey(KeyCode.Mouse0);
	}
}
