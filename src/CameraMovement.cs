/*
 * Moves the camera forward at a fixed speed while a game is running, and each physics step copies
 * the world positions of two marker objects into static fields that other code can read without a
 * reference. The starting pose is recorded once so ResetCamera can restore it.
 */
using DG.Tweening;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
	public static CameraMovement mInstance;

	public GameObject MaxBackRangPositionGameObject;

	public GameObject MaxFrontRangPositionGameObject;

	public static float cameraSpeed = 4f;

	public static Vector3 MaxBackRangPosition;

	public static Vector3 MaxFrontRangPosition;

	private Vector3 initPos;

	private Quaternion initRot;

	private void Awake()
	{
		// The static handle points at whichever instance awoke last.
		mInstance = this;
		transform.localPosition = new Vector3(0f, 0f, -25.4f);
		// The local position is forced first, so the saved pose is the one restored later.
		initPos = transform.position;
		initRot = transform.rotation;
	}

	public void ResetCamera()
	{
		transform.position = initPos;
		transform.rotation = initRot;
	}

	private void FixedUpdate()
	{
		if (GameManager.gm.boolGameStart && !GameManager.gm.boolGameComplete && !GameManager.gm.boolGameOver)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so this is cameraSpeed units
			// per second.
			transform.position += Time.deltaTime * Vector3.forward * cameraSpeed;
		}
		MaxBackRangPosition = MaxBackRangPositionGameObject.transform.position;
		MaxFrontRangPosition = MaxFrontRangPositionGameObject.transform.position;
	}

	public void ShakeCamera()
	{
		transform.DOShakePosition(1f, new Vector3(1f, 1f, 0f));
	}
}
