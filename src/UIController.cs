/*
 * Manages shared UI state: a stack of popups, a dimmed background, and blur on the registered
 * cameras. The shown popup becomes actualPopup, and any popup it covers is hidden and pushed onto
 * a standby list. Closing a popup either restores the most recent standby popup or closes all of
 * them. Blur is reference-counted through ShowBlur and HideBlur, so each show needs a matching
 * hide. On start it hides the windows and subscribes to game state changes, which drive the blur
 * and a one-time opening sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;
using ZenraNia;

public class UIController : Singleton<UIController>
{

    /*----------- Inspector properties -----------*/

    [Header("--- CalviLio Curtain ---")]
    public CalviLioCurtain curtain;

    [Space(20)]
    [Header("--- User Interface Audio ---")]
    public AudioClip openWindowClip;
    public AudioClip closeWindowClip;
    public AudioClip parentalGateRightButtonClip;
    public AudioClip parentalGateWrongButtonClip;
    public AudioClip parentalGateSuccessClip;
    public AudioClip genericButton;

    [Space(20)]
    [Header("--- Components ---")]
    public Image background;

    [Space(10)]
    public ParentalGate parentalGate;
    public InfoWindow infoTextWindow;
    public LoadingWindow loadingWindow;

    [Space(20)]
    public bool debugUIController = false;
    


    /*----------- Inspector properties -----------*/


    [SerializeField]
    private ParentalControl parentalControlPortrait;
    [SerializeField]
    private ParentalControl parentalControlLandscape;
    /// <summary>
    /// Holds camera blur components registered through AddCameraBlur. They are all switched on and
    /// off together.
    /// </summary>
    private List<BlurOptimized> camerasBlur;

    // Popups that are being call but are in standby
    private List<PopupUIManagerWindowBase> popupsInStandBy;

    /// <summary>
    /// Set in Awake to the portrait or landscape version, depending on screen orientation.
    /// </summary>
    public ParentalControl parentalControl { get; private set; }
    public PopupUIManagerWindowBase actualPopup { get; private set; }

    /// <summary>
    /// A scratch list so the standby popups can be closed after popupsInStandBy has already been
    /// emptied.
    /// </summary>
    private List<PopupUIManagerWindowBase> popupsToClose;
    private Tween backgroundTweener;

    /// <summary>
    /// The number of ShowBlur calls that have not yet been matched by HideBlur. Blur stays on while
    /// it is above zero.
    /// </summary>
    private int showingBlurCount;
    private bool isShowingGameTitleForFirstTime = true;

    #region Public API

    /// <summary>
    /// Method that will be called when popup is open
    /// </summary>

    public void OnPopupShowed(PopupUIManagerWindowBase popup)
    {
        if (debugUIController)
        {
            Debug.Log("<color=green>UIController Event - Popup Showed : " + popup + "</color>");
        }

        // Showing a second popup hides the current one instantly and adds one more blur reference.
        // The background is faded in only when no popup was showing. Showing the popup that is
        // already current changes nothing.
        if (actualPopup != null)
        {
            if (popup != actualPopup)
            {
                popupsInStandBy.Add(actualPopup);
                actualPopup.Hide(0);
                ShowBlur();
            }
        }
        else
        {
            ShowBackground();
            ShowBlur();
        }

        actualPopup = popup;

    }

    /// <summary>
    /// Method that will be called when popup is closed
    /// </summary>

    public void OnPopupClosed(PopupUIManagerWindowBase popup, bool closeOthers = false)
    {
        if (debugUIController)
        {
            Debug.Log("<color=green>UIController Event - Popup Closed " + popup + "</color>");
        }

        // Clearing actualPopup first means it stays null when there is no standby popup to bring
        // back.
        actualPopup = null;

        if (popupsInStandBy.Count > 0 && !closeOthers)
        {
            // Standby works as a stack: the most recently covered popup comes back first.
            actualPopup = popupsInStandBy[popupsInStandBy.Count - 1];
            actualPopup.UnHide(0);

            popupsInStandBy.Remove(actualPopup);
        }
        else if (closeOthers)
        {
            // The standby popups are copied and the list is cleared before any Close call runs, so
            // the closing loop works through the copy.
            popupsToClose.Clear();
            for (int i = 0; i < popupsInStandBy.Count; i++)
            {
                if (debugUIController)
                {
                    Debug.Log(popupsInStandBy[i].gameObject.name);
                }
                popupsToClose.Add(popupsInStandBy[i]);
            }
            popupsInStandBy.Clear();

            for (int i = 0; i < popupsToClose.Count; i++)
            {
                popupsToClose[i].Close(true, 0);
            }

            HideBackground();
        }
        else
        {
            HideBackground();
        }

        // Every close releases exactly one blur reference, matching the ShowBlur made when the
        // popup was shown.
        HideBlur();

    }

    // Methods that will be called by windows

    public void ShowBlur()
    {
        showingBlurCount++;
        // Only the first reference turns the blur on. Later calls just raise the count.
        if (showingBlurCount > 1)
            return;


        foreach (BlurOptimized cb in camerasBlur)
        {
            cb.enabled = true;
        }

    }

    public void HideBlur(bool forceHideBlur = false)
    {
        showingBlurCount--;
        // forceHideBlur turns the blur off and resets the count no matter how many references are
        // still held. For example, with a count of 3, a forced hide leaves 0.
        if (showingBlurCount <= 0 || forceHideBlur)
        {
            foreach (BlurOptimized cb in camerasBlur)
            {
                cb.enabled = false;
            }

            showingBlurCount = 0;
        }
    }

    public void AddCameraBlur(BlurOptimized cameraBlur)
    {
        camerasBlur.Add(cameraBlur);
        // A newly registered camera takes on the current blur state straight away.
        cameraBlur.enabled = (showingBlurCount > 0);
    }

    public void RemoveCameraBlur(BlurOptimized cameraBlur)
    {
        cameraBlur.enabled = false;
        camerasBlur.Remove(cameraBlur);
    }

    // Other

    public void ShowMoreApps()
    {

    }
     
    private void ShowStartPopup()
    {

        int sessions = PlayerPrefs.GetInt("ApplicationSessions");
        int lastPopupShowed = PlayerPrefs.GetInt("LastPopupShowed");


        // Acts on every second session, starting at the second stored session. lastPopupShowed
        // cycles through 0, 1 and 2 and wraps back to 0.
        if (sessions % 2 == 0 && sessions > 0)
        {

            if (lastPopupShowed == 0)
            {
                if (PlayerPrefs.GetString("LastRateVersion") == Application.version)
                {
                }
            }
            else if (lastPopupShowed == 1)
            {
            }
            else if (lastPopupShowed == 2)
            {
                
            }

            lastPopupShowed++;
            if (lastPopupShowed > 2)
            {
                PlayerPrefs.SetInt("LastPopupShowed", 0);
            }
            else
            {
                PlayerPrefs.SetInt("LastPopupShowed", lastPopupShowed);
            }

        }

        // The session count is stored in PlayerPrefs and rises by one each time this runs.
        sessions++;
        PlayerPrefs.SetInt("ApplicationSessions", sessions);

    }

    #endregion

    #region Background popups

    private void ShowBackground()
    {
        // Stops any fade still running so a show and a hide do not fight over the alpha.
        background.DOKill();

        background.gameObject.SetActive(true);
        background.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuad);
    }

    private void HideBackground()
    {
        background.DOKill();

        // The background is deactivated only after the fade to zero finishes, and a later
        // ShowBackground cancels that step.
        background.DOFade(0, 0.3f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            background.gameObject.SetActive(false);
        });
    }

    #endregion

    /// <summary>
    /// Waits 1 second, hides the curtain, waits 2 more seconds, then updates the session counters.
    /// </summary>
    IEnumerator StartSequence()
    {
        yield return new WaitForSeconds(1);


        Singleton<UIController>.instance.curtain.HideWithDelay();


        yield return new WaitForSeconds(2);

        ShowStartPopup();

    }

    #region Update Events from GameManager

    private void OnGameStateChanged()
    {
        switch (Singleton<GameManager>.instance.gameState)
        {
            case GameState.Intro:
                // Intro and Playing force the blur off and reset its count. GameTitle adds one
                // reference, and only the first time starts the opening sequence.
                HideBlur(true);
                break;

            case GameState.GameTitle:
                ShowBlur();
                if (isShowingGameTitleForFirstTime)
                {
                    isShowingGameTitleForFirstTime = false;
                    StartCoroutine(StartSequence());
                }

                break;

            case GameState.Playing:
                HideBlur(true);
                break;
        }
    }


    #endregion

    #region MonoBehaviour Callbacks

    private void Awake()
    {
        popupsInStandBy = new List<PopupUIManagerWindowBase>();
        popupsToClose = new List<PopupUIManagerWindowBase>();
        camerasBlur = new List<BlurOptimized>();
        

        // A screen taller than it is wide uses the portrait parental control. Otherwise the
        // landscape one is used and the portrait object is deactivated.
        if(Screen.height > Screen.width)
        {
            parentalControl = parentalControlPortrait;
        }
        else
        {
            parentalControl = parentalControlLandscape;
            parentalControlPortrait.gameObject.SetActive(false);
        }
    }

    private void Start()
    {

        // A bottom banner is requested for every ad SDK type except one.
        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.OPPO) {
            CytarenSdk.Instance.ShowBannerBottom();
        }
        Debug.Log("Banner");


        // Force close popups
        parentalControl.gameObject.SetActive(false);
        parentalGate.gameObject.SetActive(false);
        infoTextWindow.gameObject.SetActive(false);
        loadingWindow.gameObject.SetActive(false);

        // Turns on blur for any cameras already registered, even though showingBlurCount is still
        // zero here.
        foreach (BlurOptimized cb in camerasBlur)
        {
            cb.enabled = true;
        }


        // From this point, every change to the GameManager state runs OnGameStateChanged.
        Singleton<GameManager>.instance.gameStateChanged += OnGameStateChanged;
    }

    #endregion
}
