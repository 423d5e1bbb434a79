/*
 * Drives a settings popup of buttons. Most tap handlers first check isTapAllowed, play a button
 * sound and post an analytics event. They then toggle a preference, change the language, restore
 * purchases or open an external page. SetKnob draws the sound and music switches: Show runs it to
 * match the stored preferences, and each toggle runs it again so the knob follows the new value.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using ZenraNia;

public class ParentalControl : PopupUIManagerWindowBase
{
    [Header("Canvas Group")]
    public CanvasGroup parentalControlCanvasGroup;

    [Header("Sound Knob")]
    public Image soundPreferenceBackground;
    public RectTransform soundPreferenceKnob;

    [Header("Music Knob")]
    public Image musicPreferenceBackground;
    public RectTransform musicPreferenceKnob;

    /// <summary>
    /// Fully opaque green background for a switch that is on.
    /// </summary>
    Color activeKnobColor = new Color(103f / 255f, 229f / 255f, 69f / 255f, 255f / 255f);
    /// <summary>
    /// White at alpha 50/255, roughly 0.2, for a switch that is off.
    /// </summary>
    Color inactiveKnobColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 50f / 255f);

    public void Show()
    {
        // Knobs are set before the window opens, so it appears already showing the current
        // preference states.
        SetKnob(soundPreferenceBackground, soundPreferenceKnob, Singleton<GameManager>.instance.soundKit.GetSoundPreference());
        SetKnob(musicPreferenceBackground, musicPreferenceKnob, Singleton<GameManager>.instance.soundKit.GetMusicPreference());
        Show(true, 0);
    }

    public void OnTapCloseButton()
    {
        Close(true, 0, false);
    }

    public void OnTapLanguageButton()
    {
        if (!isTapAllowed)
        {
            return;
        }

        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_LanguageButton");
        // The language kit handles the language change; this window does no re-labelling itself.
        Singleton<GameManager>.instance.languageKit.ToggleLanguage();

    }

    public void OnTapRateButton()
    {
        if (!isTapAllowed)
        {
            return;
        }

        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_RateButton");
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);

        // Only iPhone and Android open a store page, each built from the app ID in the app
        // definition. On any other platform the tap only plays the sound and logs the event.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("https://itunes.apple.com/app/apple-store/id" + Singleton<GameManager>.instance.appDefinition.appID);
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=" + Singleton<GameManager>.instance.appDefinition.appID);
        }
    }

    public void OnContactButtonTap()
    {
        if (!isTapAllowed)
        {
            return;
        }

        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_ContactButton");
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.openWindowClip, SoundKitChannel.SFX_CHANNEL);

        // Only Spanish and Portuguese get a language query appended; every other language opens
        // the support page without one.
        string language = string.Empty;

        if (Singleton<GameManager>.instance.languageKit.GetLanguage() == SupportedLanguage.Spanish)
        {
            language = "?lang=es";
        }
        else if (Singleton<GameManager>.instance.languageKit.GetLanguage() == SupportedLanguage.Portuguese)
        {
            language = "?lang=br";
        }

        Application.OpenURL("https://www.calvilio.com/support" + language);
    }

    public void OnNewsletterButtonTap()
    {
        if (!isTapAllowed)
        {
            return;
        }

        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_NewsletterButton");
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.openWindowClip, SoundKitChannel.SFX_CHANNEL);
        // Both the button sound and the open-window sound play before the newsletter page opens.
        Application.OpenURL("http://calvilio.com/newsletter");
    }

    public void OnTapSoundButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_SoundButton");
        // The preference is toggled before the knob is read back, so the knob shows the new value.
        Singleton<GameManager>.instance.soundKit.ToggleSoundPreference();
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        SetKnob(soundPreferenceBackground, soundPreferenceKnob, Singleton<GameManager>.instance.soundKit.GetSoundPreference());
    }

    public void OnTapMusicButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_MusicButton");
        // Same order as the sound switch: post, toggle, play the sound, then redraw from the
        // stored value.
        Singleton<GameManager>.instance.soundKit.ToggleMusicPreference();
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        SetKnob(musicPreferenceBackground, musicPreferenceKnob, Singleton<GameManager>.instance.soundKit.GetMusicPreference());
    }

    public void OnTapFacebookButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_Facebook");
        // Tries the app link first, then also opens the web profile if no more than one second of
        // level time passed across that call.
        float time = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://profile/100000000000000");
        if (Time.timeSinceLevelLoad - time <= 1f)
        {
            Application.OpenURL("http://www.facebook.com/100000000000000");
        }
    }

    public void OnTapTwitterButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_Twitter");
        Application.OpenURL("https://twitter.com/calvilio");
    }

    public void OnTapYoutubeButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_Youtube");
        Application.OpenURL("https://www.youtube.com/user/CalviLio");
    }

    public void OnTapRestoreButton()
    {
        if (!isTapAllowed)
        {
            return;
        }
        ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(ZenraNia.Singleton<UIController>.instance.genericButton, SoundKitChannel.SFX_CHANNEL);
        ZenraNia.Singleton<GameManager>.instance.analyticsKit.Post("ParentalControl_RestoreButton");
        // Restoring is left entirely to the store kit; this window shows no result.
        ZenraNia.Singleton<GameManager>.instance.storeKit.RestorePurchases();
    }

    void SetKnob(Image background, RectTransform knob, bool isActive)
    {
        // Running tweens are killed first, so quick repeated toggles don't leave two animations
        // working on the same color or position.
        background.DOKill(false);
        knob.DOKill(false);

        if (isActive)
        {
            background.DOColor(activeKnobColor, 0.3f);
            // Slides the knob to local x = 25 when on, or -25 when off, over 0.3 s with a small
            // overshoot from OutBack.
            knob.DOLocalMoveX(25, 0.3f).SetEase(Ease.OutBack);
        }
        else
        {
            background.DOColor(inactiveKnobColor, 0.3f);
            knob.DOLocalMoveX(-25, 0.3f).SetEase(Ease.OutBack);
        }
    }

}
