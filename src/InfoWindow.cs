using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup with a title and a message, answered either by a close button or by a no and a yes button.
/// </summary>
public class InfoWindow : PopupUIManagerWindowBase
{
	public Text titleLabel;
	public Text messageLabel;

	[Space(12)]
	[Header("Buttons")]
	public GameObject closeButton;
	public GameObject noButton;
	public GameObject yesButton;
	public Text noButtonLabel;
	public Text yesButtonLabel;

	private Action onNo;
	private Action onYes;

	#region Public API

	public void Show(string title, string message)
	{
		titleLabel.text = title;
		messageLabel.text = message;
		onNo = null;
		onYes = null;

		closeButton.SetActive(true);
		noButton.SetActive(false);
		yesButton.SetActive(false);

		Show(true, 0);
	}

	public void Show(string title, string message, string noText, Action onNo, string yesText, Action onYes)
	{
		titleLabel.text = title;
		messageLabel.text = message;
		noButtonLabel.text = noText;
		yesButtonLabel.text = yesText;
		this.onNo = onNo;
		this.onYes = onYes;

		closeButton.SetActive(false);
		noButton.SetActive(true);
		yesButton.SetActive(true);

		Show(true, 0);
	}

	#endregion

	#region Input

	public void OnCloseButtonTap()
	{
		Answer(null);
	}

	public void OnNoButtonTap()
	{
		Answer(onNo);
	}

	public void OnYesButtonTap()
	{
		Answer(onYes);
	}

	/// <summary>
	/// The window is closed before the answer runs, so a popup the answer opens is not put in
	/// standby behind this one.
	/// </summary>
	private void Answer(Action answer)
	{
		if (!isTapAllowed)
		{
			return;
		}

		Close(true, 0, false);
		if (answer != null) answer();
	}

	#endregion
}
