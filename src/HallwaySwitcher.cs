/*
 * Slides a hallway switch to show whether any character sits in either of two captors. Each
 * capture adds one to the count and moves the switch to x 0.18; each release subtracts one, and
 * only a count of zero moves it back to -0.18.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class HallwaySwitcher : MonoBehaviour
{
	public Transform switchTransform;
	public CharacterCaptor wcCaptor;
	public CharacterCaptor standingCaptor;

	private int charactersCaptured;

	public void OnCharacterReleased()
	{
		charactersCaptured --;
		if (charactersCaptured == 0)
		{
			ShowEmptyWCSwitch();

		}
	}

	public void OnCharacterCaptured()
	{
		charactersCaptured ++;
		ShowBusyWCSwitch();
	}

	private void ShowEmptyWCSwitch()
	{
		switchTransform.DOLocalMoveX(-0.18f, 0.3f);
	}

	private void ShowBusyWCSwitch()
	{
		switchTransform.DOLocalMoveX(0.18f, 0.3f);
	}

	void Start()
	{
		wcCaptor.onCharacterCaptured += OnCharacterCaptured;
		wcCaptor.onCharacterReleased += OnCharacterReleased;
		standingCaptor.onCharacterCaptured += OnCharacterCaptured;
		standingCaptor.onCharacterReleased += OnCharacterReleased;
	}

}
