/*
 * On start, loads the scene for the current level; stored level 0 loads "Level1".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main : MonoBehaviour
{
	private void Start()
	{
		SceneManager.LoadScene("Level" + (GameManager.GetCurLevel() + 1));
	}

	private void Update()
	{
	}
}
