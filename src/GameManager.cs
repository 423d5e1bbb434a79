/*
 * Holds the shared kits, the current game state and scene switching. SetGameState stores the new
 * state before raising gameStateChanged, so listeners read the updated value from gameState.
 * LoadScene shows the curtain and records the scene name. When the curtain reports that it is
 * shown, the most recently loaded scene is unloaded and the named one is loaded additively, and
 * the curtain's Hide receives the loading operation.
 */
using System;
using UnityEngine;
using System.Collections;
using ZenraNia;
using UnityEngine.SceneManagement;

public class GameManager : Singleton<GameManager>
{
	// ----------- DEBUG VARIABLES ---------- //
	
	public bool allowDebug;
	
	// ----------- PUBLIC VARIABLES ---------- //
	
	[Space(4)]
	[Header(" --- ZenraNia --- ")]
	public SoundKit soundKit;
	public AnalyticsKit analyticsKit;
	public LanguageKit languageKit;
	public StoreKit storeKit;
	public AdBundleLoader adBundleLoader;

	
	[Header(" --- App Definition --- ")]
	[Space(20)]
	public AppDefinition appDefinition;
	
	[Header(" --- User Interface References --- ")]
	[Space(20)]
	public GameObject userInterface;
	public GameObject calviLioIntro;
	
	[Header(" --- First Scene to Load --- ")]
	[Space(20)]
	public string firstSceneName = string.Empty;
	
	// ----------- ACCESSORS ---------- //
	
	public GameState gameState { get; private set; }

    // ----------- PRIVATE VARIABLES ---------- //
	public Action gameStateChanged;
	private string newSceneName = string.Empty;
	private AsyncOperation sceneLoader;


	// ----------- PUBLIC METHODS ---------- //
	
	public void LoadScene(string sceneName)
	{
		Singleton<UIController>.instance.curtain.Show(AfterCurtainShow);
		newSceneName = sceneName;
	}

	public void SetGameState(GameState newState)
	{
		gameState = newState;

		if (gameStateChanged != null)
		{
			gameStateChanged();
		}

		if (allowDebug)
		{
			Debug.Log("<color=green>Game State Changed : " + newState.ToString() + "</color>");
		}
	}

//	------------ PRIVATE METHODS ------------- //

	private void AfterCurtainShow()
	{
		// An empty name means no load is pending; clearing it after each load makes a repeated
		// curtain callback do nothing.
		if (newSceneName != string.Empty)
		{
			StartCoroutine(LoadNewScene());
		}
	}

	IEnumerator LoadNewScene()
	{
		// Unloads the scene at the highest index, the last one loaded, before adding the new one.
		yield return SceneManager.UnloadSceneAsync(SceneManager.GetSceneAt(SceneManager.sceneCount - 1).buildIndex);

		sceneLoader = SceneManager.LoadSceneAsync(newSceneName, LoadSceneMode.Additive);
		// With activation held back, Unity stops the load short of finishing, and the yield below
		// waits until allowSceneActivation is set to true.
		sceneLoader.allowSceneActivation = false;
		Singleton<UIController>.instance.curtain.Hide(sceneLoader);
		newSceneName = string.Empty;

		yield return sceneLoader;
	}
	// ----------- LIFE CYCLE ---------- //

	void Awake()
	{
		userInterface.SetActive(true);
		calviLioIntro.SetActive(true);

		if (!allowDebug)
		{
			soundKit.debugSoundKit = false;
			languageKit.debugLanguageKit = false;
			storeKit.debugStoreKit = false;
			adBundleLoader.debugAdBundleLoader = false;
		}
	}
	
	void Start()
	{
		// On the first launch only, stores the day of the year (1 to 366) in FirstDay and sets
		// FirstLoad, so later launches never overwrite it.
		if (PlayerPrefs.GetInt("FirstLoad", 0) == 0)
		{
			PlayerPrefs.SetInt("FirstDay", DateTime.Now.DayOfYear);
        	PlayerPrefs.SetInt("FirstLoad", 1);
		}
		if (!allowDebug)
		{
			Singleton<UIController>.instance.debugUIController = false;
		}
	}
}
