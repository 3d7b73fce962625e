/*
 * Empty component whose Start and Update callbacks do nothing when attached.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
