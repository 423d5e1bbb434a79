using UnityEngine;
using DG.Tweening;

/// <summary>
/// An item that can be thrown away: its view shrinks away, then the item is deactivated.
/// IDisposableEvent listeners on its GameObject decide where it goes (a pool, back to a printer).
/// </summary>
public class DisposableProperty : MonoBehaviour
{
	public bool isAllowedToDispose = true;

	private Interactable interactable;

	#region BL
	public void Dispose()
	{
		foreach (IDisposableEvent disposableEvent in GetComponents<IDisposableEvent>())
		{
			disposableEvent.OnDisposeStart();
		}

		Transform viewTransform = interactable.view.transform;
		Vector3 viewScale = viewTransform.localScale;
		viewTransform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.InBack).OnComplete(() =>
		{
			viewTransform.localScale = viewScale;
			gameObject.SetActive(false);

			foreach (IDisposableEvent disposableEvent in GetComponents<IDisposableEvent>())
			{
				disposableEvent.OnDisposeEnd();
			}
		});
	}
	#endregion

	#region mono
	void Awake()
	{
		interactable = GetComponent<Interactable>();
	}
	#endregion
}
