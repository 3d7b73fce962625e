/*
 * Exposes one public GameObject field and has no behavior of its own.
 */
using UnityEngine;

public class FinishEffect : MonoBehaviour
{
	public GameObject FinishEffectobj;
}
