/*
 * Ties the main scene's touch input and title screens to the game state and to store purchases.
 * Start registers the main camera with the blur system, subscribes to state changes and to
 * purchase success, and then applies the current state at once so the scene matches whatever state
 * already holds. Only the Playing state turns the 3D and 2D touch raycasters on; the other listed
 * states turn them off, so scene objects receive touches only during play.
 */
using UnityEngine;
using ZenraNia;

public class GameDelegate : Singleton<GameDelegate>
{
	public GameTitleController GameTitle;

	public UnityEngine.EventSystems.PhysicsRaycaster touchRaycaster;
	public UnityEngine.EventSystems.Physics2DRaycaster touchRaycaster2D;
	
	public UnityStandardAssets.ImageEffects.BlurOptimized mainCamera;
	
	public CharacterSelectionDock characterSelectionDock;

	public const int kMessageLocationChanged          = 50001;
	public const int kMessageLocationFinishedTransition = 50002;

	private Introduction introduction;
    public bool allowDrag = true;
	// ----------- PUBLIC USER INTERFACE ---------- //
	
	public void PlayGame()
	{
		GameManager.instance.soundKit.PlayClip(
			SceneSound.instance.GenericButton,
			SoundKitChannel.SFX_CHANNEL
		);
	}

	public void OnGameStartedAfterIntroduction()
	{
    }

	public void OnBuyFullVersionButtonTap()
	{
		GameManager.instance.storeKit.OnUserAgreedToBuy();
	}

	// ----------- EVENTS ---------- //

	private void OnUserBoughtFullVersion()
	{
		Singleton<GameUIManager>.instance.HideBuyScreen();
		Singleton<GameUIManager>.instance.lockFullVersion.HideLockFullVersion();
		characterSelectionDock.OnUserBoughtFullVersion();
    }

	void OnGameStateChanged()
	{
		// A state missing from this switch leaves the raycasters and the title unchanged.
		switch(GameManager.instance.gameState)
		{
			case GameState.AppStart:
				touchRaycaster.enabled = false;
				touchRaycaster2D.enabled = false;
				break;
			case GameState.Intro:
				touchRaycaster.enabled = false;
				touchRaycaster2D.enabled = false;
				GameTitle.gameObject.SetActive(false);
				introduction.ShowIntroduction();
				break;
			case GameState.GameTitle:
				touchRaycaster.enabled = false;
				touchRaycaster2D.enabled = false;
				GameTitle.Show();
				break;
			case GameState.Playing:
				GameTitle.gameObject.SetActive(false);
				touchRaycaster.enabled = true;
				touchRaycaster2D.enabled = true;
				Singleton<GameUIManager>.instance.HideGameTitle();
				break;
			case GameState.Paused:
				touchRaycaster.enabled = false;
				touchRaycaster2D.enabled = false;
				break;
		}
	}

	// ----------- LIFE CYCLE ---------- //

	void Awake()
	{}

	void Start()
	{
		// add camera to blur system
		Singleton<UIController>.instance.AddCameraBlur(mainCamera);
		
		// listen to game state
		GameManager.instance.gameStateChanged += OnGameStateChanged;

		// listen to InAppPurchase
		GameManager.instance.storeKit.onStorePurchaseSuccess += OnUserBoughtFullVersion;


		// The title starts hidden; the GameTitle state shows it through its own Show.
		GameTitle.gameObject.SetActive(false);
		
		// Fetched before the state is applied below, because the Intro case calls into it.
		introduction = GetComponent<Introduction>();
		OnGameStateChanged();
	}

	void OnDestroy()
	{
		GameManager.instance.gameStateChanged -= OnGameStateChanged;
	}
	
	
}
