/*
 * Slides the object along x between -moveLimit.x and moveLimit.x at 2 units per second,
 * alternating pauses of 2 to 3 seconds with runs of 2 to 4 seconds.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
	private enum mov
	{
		left,
		rright
	}

	public Vector3 moveLimit;

	/// <summary>
	/// Defaults to left, and its value survives each pause, so motion resumes in the same
	/// direction.
	/// </summary>
	private mov moves;

	private bool move;

	private void Start()
	{
		fals();
	}

	private void Update()
	{
		if (!move)
		{
			return;
		}
		switch (moves)
		{
		case mov.left:
			transform.position -= Vector3.right * Time.deltaTime * 2f;
			if (transform.position.x <= -moveLimit.x)
			{
				moves = mov.rright;
			}
			break;
		case mov.rright:
			transform.position += Vector3.right * Time.deltaTime * 2f;
			if (transform.position.x >= moveLimit.x)
			{
				moves = mov.left;
			}
			break;
		}
	}

	private void fals()
	{
		// Each state schedules the other by method name, so renaming either breaks the cycle.
		Invoke("tru", Random.Range(2f, 3f));
		move = false;
	}

	private void tru()
	{
		Invoke("fals", Random.Range(2f, 4f));
		move = true;
	}
}
