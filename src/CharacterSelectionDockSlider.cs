using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slides the dock between the place it has in the scene and 300 units below it, off screen.
/// </summary>
public class CharacterSelectionDockSlider : MonoBehaviour
{
	private float shownPositionY;

	public void HideDockForIntroduction()
	{
		transform.DOKill();
		Vector3 hiddenPosition = transform.localPosition;
		hiddenPosition.y = shownPositionY - 300f;
		transform.localPosition = hiddenPosition;
	}

	public void ShowDockAfterIntroduction()
	{
		// Waits the 0.5 s the intro bars take to fold away.
		transform.DOKill();
		transform.DOLocalMoveY(shownPositionY, 0.5f).SetDelay(0.5f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Each slide kills the one before, so a hide right after a show ends hidden.
	/// </summary>
	public void ShowDockAnimated()
	{
		transform.DOKill();
		transform.DOLocalMoveY(shownPositionY, 0.5f).SetEase(Ease.OutBack);
	}

	public void HideDockAnimated()
	{
		transform.DOKill();
		transform.DOLocalMoveY(shownPositionY - 300f, 0.3f).SetEase(Ease.InBack);
	}

	void Awake()
	{
		// Read before Introduction's Start moves the dock away.
		shownPositionY = transform.localPosition.y;
	}
}
