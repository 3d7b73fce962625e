/*
 * Activates its object and starts an endless tween that swings the hand image back and forth.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class deactivate : MonoBehaviour
{
	private bool isHide;

	public Image hand;

	public CanvasGroup canvasGroup;

	private void Start()
	{
		gameObject.SetActive(true);
		// Yoyo looping moves between the start x and 160 in one second each way.
		hand.transform.DOLocalMoveX(160f, 1f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
	}

	private void Update()
	{
	}
}
