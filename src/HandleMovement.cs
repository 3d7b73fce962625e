/*
 * Drives a rigidbody from the mouse while button 0 is held, and pushes it forward when released.
 */
using UnityEngine;

public class HandleMovement : MonoBehaviour
{
	private Rigidbody rb;

	public Vector2 mousePos;

	public Vector3 offset;

	private bool clicked;

	public Vector3 s;

	private Vector3 pos;

	public Vector3 BallPos;

	private void Start()
	{
		rb = GetComponent<Rigidbody>();
	}

	private void FixedUpdate()
	{
		if (Input.GetMouseButton(0))
		{
			if (!clicked)
			{
				clicked = true;
				// Taken once per press, on the first step the button is down.
				offset = transform.position - Object.FindObjectOfType<CameraMovement>().transform.position;
			}
			mousePos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			// Viewport coordinates run 0 to 1, so a centered cursor gives x 0.5 and z 0.5 plus
			// offset.z.
			Vector3 position = new Vector3(mousePos.x, 0f, mousePos.y + offset.z);
			rb.MovePosition(position);
		}
		else
		{
			// Adds cameraSpeed units per physics step, not per second.
			rb.MovePosition(transform.position + new Vector3(0f, 0f, CameraMovement.cameraSpeed));
			clicked = false;
		}
	}
}
