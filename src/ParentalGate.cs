/*
 * Runs a tap challenge before an action. Show stores a reason and a callback, picks a lock color
 * and a tap count, writes the instructions and opens the popup. Each tap on the right lock lowers
 * the count and fills that lock's bar, while a wrong lock resets the count and all bars. When the
 * count reaches zero, input is blocked, success is logged, the window closes and the callback
 * runs. Closing with the button only logs the reason, so the callback never runs.
 */
using ZenraNia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ParentalGate: PopupUIManagerWindowBase {
	public CanvasGroup parentalGateCanvasGroup;
	public Text instructionsLabel;
	public Image pinkButtonProgress;
	public Image yellowButtonProgress;
	public Image greenButtonProgress;

	string[] colors = { "Pink", "Yellow", "Green"};
	Action onParentalGateSuccess;
	string parentalGateReason;
	string selectedColor;
	int remainingTaps;
	int originalRemainingTaps;
	bool parentalGateSucceeded = false;

    /// <summary>
    /// Rows are languages and columns follow the order of colors, so colorIndex picks the
    /// translated color name.
    /// </summary>
    string[,] ColorsText = new string[3, 3]//粉色,黄色,绿色
    {
        {"粉色","黄色","绿色" },
        { "pink","yellow","green"},
        {"rosa","amarelo","verde"}
    };
    /// <summary>
    /// Columns hold the text before the color, the text between the color and the count, the text
    /// after the count, and the text after the closing tag.
    /// </summary>
    string[,] InstructionsText = new string[3, 4]
    {  {"点击 ", " 锁 ", " 次"," 继续"},
        { "Tap the ", " lock ", " times"," to continue" },
         { "Toque o cadeado ", " ", " vezes"," para continuar" },
    };


	public void Show(string parentalGateReason, Action onParentalGateSuccess) {
		this.parentalGateReason = parentalGateReason;
		this.onParentalGateSuccess = onParentalGateSuccess;
        pinkButtonProgress.fillAmount=0;
        greenButtonProgress.fillAmount = 0;
        yellowButtonProgress.fillAmount = 0;
        // Bars and the success flag are reset on every Show, so an earlier attempt leaves no
        // progress behind.
        parentalGateSucceeded = false;
        SetChallenge();
        SetText();
		Show(true, 0);
	}

	IEnumerator PlayOpenWindowClip(float waitTime) {
		// Waits waitTime seconds, then plays the open-window sound.
		yield return new WaitForSeconds(waitTime);
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.openWindowClip, SoundKitChannel.SFX_CHANNEL);
		yield break;
	}

	void SetChallenge() {
		selectedColor = colors[UnityEngine.Random.Range(0, colors.Length)];
		// The integer Range excludes its max, so the count is 3 or 4 and the color index is 0 to
		// 2.
		remainingTaps = UnityEngine.Random.Range(3, 5);
		originalRemainingTaps = remainingTaps;
	}

	void SetText() {
        int colorIndex = 0;
        int languageIndex = 0;
        var language = Singleton<GameManager>.instance.languageKit.GetLanguage();
        // English and Spanish map to row 1 (English) and Portuguese to row 2; any other language
        // falls back to row 0 (Chinese).
        if (language == SupportedLanguage.English)
        {
            languageIndex = 1;
        }
        else if (language == SupportedLanguage.Spanish)
        {
            languageIndex = 1;
        }
        else if (language == SupportedLanguage.Portuguese)
        {
            languageIndex = 2;
        }
        if (selectedColor=="Pink")
        {
            colorIndex=0;
        }else if (selectedColor=="Yellow")
        {
            colorIndex = 1;
        }
          else if (selectedColor=="Green")
        {
            colorIndex = 2;
        }

        // English, Yellow and 4 taps give "Tap the <color=#9f6cfa>yellow lock 4 times</color> to
        // continue".
        instructionsLabel.text= InstructionsText[languageIndex, 0] + "<color=#9f6cfa>"+ ColorsText[languageIndex, colorIndex] + InstructionsText[languageIndex, 1]+ originalRemainingTaps +InstructionsText[languageIndex, 2]+"</color>"+InstructionsText[languageIndex, 3];

    }

	//--Input-->

	public void OnCloseButtonTap() {
		if (!isTapAllowed) {
			return;
		}
		// Input is blocked before closing so that a repeat tap returns early.
		isTapAllowed = false;

        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.closeWindowClip, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalGateClosedByUser", new Dictionary<string, object>() {
			{ "GateReason", parentalGateReason }
		});

		Close(true, 0, false);
	}

	public void OnLockTap(string lockColor) {
		if (!isTapAllowed) {
			return;
		}

		// lockColor must match the names in colors exactly, including case.
		if (lockColor == selectedColor) {
			remainingTaps--;
			// The success check runs before the highlight, so the last bar still fills to 1 while
			// the close waits 0.4 s.
			CheckIfParentalGateSucceeded();
			HighlightLock(lockColor);
            Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.parentalGateRightButtonClip, SoundKitChannel.SFX_CHANNEL);
		}
		else {
			pinkButtonProgress.DOKill(false);
			yellowButtonProgress.DOKill(false);
			greenButtonProgress.DOKill(false);

			pinkButtonProgress.DOFillAmount(0, 0.3f).SetEase(Ease.InOutQuad);
			yellowButtonProgress.DOFillAmount(0, 0.3f).SetEase(Ease.InOutQuad);
			greenButtonProgress.DOFillAmount(0, 0.3f).SetEase(Ease.InOutQuad);

			// A wrong lock of any color clears all progress, so the full count must be tapped
			// again without a mistake.
			remainingTaps = originalRemainingTaps;
            Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.parentalGateWrongButtonClip, SoundKitChannel.SFX_CHANNEL);
		}
	}

	void HighlightLock(string lockColor) {
		// Share of the count done so far: with 4 taps and 1 left, (4 - 1) * 0.25 = 0.75.
		float fillAmount = (originalRemainingTaps - remainingTaps) * (1f / originalRemainingTaps);
		if (lockColor == "Pink") {
			pinkButtonProgress.DOKill(false);
			pinkButtonProgress.DOFillAmount(fillAmount, 0.3f).SetEase(Ease.InOutQuad);
		}
		else if (lockColor == "Yellow") {
			yellowButtonProgress.DOKill(false);
			yellowButtonProgress.DOFillAmount(fillAmount, 0.3f).SetEase(Ease.InOutQuad);
		}
		else if (lockColor == "Green") {
			greenButtonProgress.DOKill(false);
			greenButtonProgress.DOFillAmount(fillAmount, 0.3f).SetEase(Ease.InOutQuad);
		}
	}

	void CheckIfParentalGateSucceeded() {
		if (remainingTaps <= 0) {
			isTapAllowed = false;
            Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.parentalGateSuccessClip, SoundKitChannel.SFX_CHANNEL);
			Singleton<GameManager>.instance.analyticsKit.Post("ParentalGateSuccess", new Dictionary<string, object>() {
				{ "GateReason", parentalGateReason }
			});
			parentalGateSucceeded = true;
			// Close receives the success flag 0.4 s after the last tap, and the callback runs 0.1
			// s later. The callback is invoked without a null check, so Show needs a non-null one.
			DOTween.Sequence()
				.AppendInterval(0.4f)
				.AppendCallback(() => {
					Close(false, 0, parentalGateSucceeded);
				})
				.AppendInterval(0.1f)
				.AppendCallback(() => {
					onParentalGateSuccess();
				});
		}
	}
}
