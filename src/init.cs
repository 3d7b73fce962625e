/*
 * On start, logs TJDK.GO and then calls Setup on the TJSDKBase instance.
 */
using UnityEngine;
using TJ.DevKit;


public class init : MonoBehaviour
{
	private void Start()
	{
		Debug.Log(TJDK.GO);
		TJSDKBase.Instance.Setup();
	}

	private void Update()
	{
	}
}
