using UnityEngine;
using DG.Tweening;

/// <summary>
/// The buy screen pops in from scale zero and shrinks away before it is deactivated.
/// </summary>
public class BuyFullVersionController : MonoBehaviour
{
	public void ShowBuyFullVersionScreen()
	{
		transform.DOKill();
		transform.localScale = Vector3.zero;
		transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack);
	}

	public void HideBuyFullVersionScreen()
	{
		transform.DOKill();
		transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).OnComplete(() => {
			gameObject.SetActive(false);
		});
	}
}
