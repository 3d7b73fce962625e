/*
 * Marks a UI graphic's vertices dirty every frame, forcing its mesh to be rebuilt each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDirty : MonoBehaviour
{
	public Graphic m_graphic;

	/// <summary>
	/// Unity calls Reset when the component is added or reset.
	/// </summary>
	private void Reset()
	{
		m_graphic = GetComponent<Graphic>();
	}

	private void Update()
	{
		m_graphic.SetVerticesDirty();
	}
}
