/*
 * Drives the in-game UI overlays: the menu and back-location buttons, the intro bars, the buy
 * screen and the free-version lock window. It follows the game state through GameManager and, in
 * the free version, re-checks the lock after each navigation movement ends. The first tap on play
 * goes to Intro and later taps go to Playing; the intro bars close and then set Playing.
 * Interstitial requests go to CytarenSdk, and its SDK type decides which call is made.
 */
using System;
using UnityEngine;
using DG.Tweening;
using ZenraNia;
using UnityEngine.UI;

public class GameUIManager : Singleton<GameUIManager>
{
	/// <summary>
	/// Counts up with frame time and resets to 0 once it reaches 180 seconds.
	/// </summary>
	private float timer;
	// ----------- PUBLIC VARIABLES ---------- //
	
	[Header("View Elements")]
	public GameObject MenuButton;

	[Header("View Windows")]
	public GameObject GameTitleGroup;
	
	[Header("Full Version")]
	public GameObject BuyFullVersionGroup;
	public Text        BuyButtonText;
	public RectTransform ScreenshotsGroup;
	public LockFullVersion lockFullVersion;
	public BuyFullVersionController BuyFullVersionController;

	[Header("Game Intro")]
	public Introduction        Introduction;
	public GameObject          GameIntroGroup;
	public RectTransform       GameIntroLowerBar;
	public RectTransform       GameIntroUpperBar;

	[Header("Back Location Button")]
	public GameObject backLocationButton;

	[Header("Selectors")]
	public CharacterSelectionDock characterSelectionDock;

	[Header("Locations Included in Free Version")]
	public LocationNavigationController[] freeLocations;

	// ----------- PRIVATE VARIABLES ---------- //
	
	private bool isMovingRooms;
	private bool isShowingBlur;
	private bool isShowingBackground;
	/// <summary>
	/// Tracks whether the lock window is up, so the lock check shows or hides it only on a change.
	/// </summary>
	private bool isShowingFreeVersionLock;

	/// <summary>
	/// Set to false when the Intro state is entered, so the introduction plays once for this
	/// object's lifetime.
	/// </summary>
	private bool isFirstTime = true;
	// -------------- EVENTS -------------- //

	public void ShowBuyScreen()
	{
		BuyFullVersionController.gameObject.SetActive(true);
		BuyFullVersionController.ShowBuyFullVersionScreen();
	}

	public void HideBuyScreen()
	{
		MenuButton.SetActive(true);
		BuyFullVersionController.HideBuyFullVersionScreen();
	}

	public void OnTapOnPlayButton()
	{
		if (isFirstTime)
		{
			GameManager.instance.SetGameState(GameState.Intro);
		}
		else
		{
			GameManager.instance.SetGameState(GameState.Playing);
		}
		GameManager.instance.soundKit.PlayClip(
			SceneSound.instance.GenericButton,
			SoundKitChannel.SFX_CHANNEL
		);
	}

	public void OnTapOnHomeButton()
	{
		// GameDelegate enables this raycaster only in Playing, so the home button is ignored in
		// every other state.
		if (!GameDelegate.instance.touchRaycaster.enabled)
			return;
		GameManager.instance.soundKit.PlayClip(
			SceneSound.instance.CloseWindow,
			SoundKitChannel.SFX_CHANNEL
			);
		GameManager.instance.SetGameState(GameState.GameTitle);
	}

	public void OnTapOnParentalControlButton()
	{
		Singleton<UIController>.instance.parentalControl.Show();
	}

	public void ShowBackLocationButton()
	{
		backLocationButton.SetActive(true);
	}

	public void HideBackLocationButton()
	{
		backLocationButton.SetActive(false);
	}

	public void HideMenuButtonForIntroduction()
	{
		MenuButton.SetActive(false);
	}

	public void HideGameTitle()
	{
		MenuButton.SetActive(true);
	}
	public void HideBuyFullVersion()
	{
	}
	
	public void ShowGameIntroBars()
	{
		GameIntroGroup.SetActive(true);
		GameIntroUpperBar.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InOutQuint);
		GameIntroLowerBar.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.InOutQuint);
	}

	public void HideGameIntroBars()
	{
		GameIntroUpperBar.DOScale(new Vector3(1f, 0f, 1f), 0.5f).SetEase(Ease.InOutQuint);
		// Both bars take the same 0.5 seconds; the lower bar's completion ends the intro by hiding
		// the group and setting Playing.
		GameIntroLowerBar.DOScale(new Vector3(1f, 0f, 1f), 0.5f).SetEase(Ease.InOutQuint).OnComplete(() => {
			// let Game Delegate know that the game started
			GameDelegate.instance.OnGameStartedAfterIntroduction();
			GameIntroGroup.SetActive(false);
			GameManager.instance.SetGameState(GameState.Playing);
		});
	}
	void Update()
	{
		timer += Time.deltaTime;
		if(timer >= 180f)
		{
			timer = 0;
		}


	}

	public void Showinstitial()
	{
		// OPPO gets no interstitial here; PANGOLIN uses the timed call, and every other SDK uses
		// the plain one.
		if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.OPPO)
		{
            if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.PANGOLIN)
            {
                CytarenSdk.Instance.ShowInterstitialTime();
            }
            else
            {
                CytarenSdk.Instance.ShowInterstitial();
            }
        }
	}

	// call to show ad from setting
	public void SettingShowinstitial()
	{
        if (CytarenSdk.Instance.CurrentSdkType != AdSdkType.OPPO)
        {
            if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.PANGOLIN)
            {
                CytarenSdk.Instance.ShowInterstitialTime();
            }
            else
            {
                CytarenSdk.Instance.ShowInterstitial();
            }
        }
    }

	public void ShowOrHideLockScreenIfNeeded()
	{
		//If this is a free version locations show that we need to unlock the game
		//check if the actual location is part of the free version locations array
		bool isFreeLocation = false;
		// A location counts as free if it is in freeLocations or if its PlayerPrefs key, "Unlock"
		// followed by its name, holds 1. The key check is inside the loop, so with an empty array
		// it never runs and the location counts as locked.
		for (int i = 0; i < freeLocations.Length; i++)
		{
			//If this is a free location or we should unlock it or we bought the app, dont show the lock window
			if(ZenraNia.Singleton<SceneNavigationController>.instance.actualLocation ==
			   freeLocations[i]  || PlayerPrefs.GetInt("Unlock" + ZenraNia.Singleton<SceneNavigationController>.instance.actualLocation.name) == 1)
			{
				isFreeLocation = true;
				break;
			}
		}
	
		// Only a change acts: a free location hides a lock that is showing, and a locked location
		// shows a hidden lock. Repeated calls do nothing, so the ads below fire once per showing.
		if(isFreeLocation && isShowingFreeVersionLock)
		{
			//Hide the free version window
			lockFullVersion.HideLockFullVersion();
			isShowingFreeVersionLock = false;

		}
		else if(!isFreeLocation && !isShowingFreeVersionLock)
		{
			isShowingFreeVersionLock = true;
			//Show the free version window
			lockFullVersion.gameObject.SetActive(isShowingFreeVersionLock);
			lockFullVersion.ShowLockFullVersion();
            // The banner is swapped for a large native ad while the lock is up.
            CytarenSdk.Instance.CloseBanner();
            CytarenSdk.Instance.ShowBigNativeBottom();
        }
	}
	

	private void OnNavigationMovementEnded()
	{
		// The full version never shows the lock.
		if(!GameManager.instance.appDefinition.isFullVersion)
			ShowOrHideLockScreenIfNeeded();
	}

	private void HideFullVersionAd()
	{
		if(isShowingFreeVersionLock)
		{
			BuyFullVersionController.HideBuyFullVersionScreen();
			Singleton<UIController>.instance.HideBlur(false);
			isShowingFreeVersionLock = false;
			// Slides the buy group 3000 units up over one second and deactivates it only when the
			// slide ends.
			BuyFullVersionGroup.transform.DOLocalMoveY(3000f, 1f, false).SetEase(Ease.InOutQuad).
			OnComplete(()=>{
				BuyFullVersionGroup.SetActive(false);
			});
			// Moves the menu button's anchor to x 160 over the same second.
			MenuButton.GetComponent<RectTransform>().DOAnchorPosX(160f, 1f, false).SetEase(Ease.InOutQuad);
		}
	}

	private void OnGameStateChanged()
	{
		switch(GameManager.instance.gameState)
		{
			case GameState.Intro:
				isFirstTime = false;
				break;
			case GameState.GameTitle:
				MenuButton.SetActive(false);
				HideBackLocationButton();
                break;
			case GameState.Playing:
				// The back button appears only for locations that have a back navigation button;
				// the GameTitle state hides it.
				if (SceneNavigationController.instance.actualLocation.backLocationNavigationButton != null)
					Singleton<GameUIManager>.instance.ShowBackLocationButton();
				break;
		}
	}
	// ----------- LIFE CYCLE ---------- //

	void Awake()
	{
		MenuButton.SetActive(false);
		GameTitleGroup.SetActive(false);
		BuyFullVersionGroup.SetActive(false);
		GameIntroGroup.SetActive(false);
	}
	
	void Start()
	{
		// start listening to game state
		GameManager.instance.gameStateChanged += OnGameStateChanged;
		SceneNavigationController.instance.navigationMovementEnded += OnNavigationMovementEnded;
		// Applies the current state once, so the UI matches it before any change arrives.
		OnGameStateChanged();
		// Runs after that sync, so the back button starts hidden even if the state is already
		// Playing.
		HideBackLocationButton();
	}

	void OnDestroy()
	{
		GameManager.instance.gameStateChanged -= OnGameStateChanged;
	}
}
