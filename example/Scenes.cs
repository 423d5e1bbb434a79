// The example's scenes, built in code as the game's project would hold them in its scene files:
// "Main" (game manager, kits, popups, curtain, intro) and "Hospital" (navigation, camera, title,
// introduction, UI manager, dock, lock, buy screen, effects, scene sounds and the locations; the
// rooms' contents come from Rooms.cs). Art is empty GameObjects.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using ZenraNia;

/// <summary>
/// What the rooms need from the Hospital's shell: each location by name, the elevator and the TVs.
/// </summary>
public class Hospital
{
	public LocationNavigationController lobby, ambulance, restaurant, elevator0, elevator1, hallway, lab, maternity, kidsRoom;
	/// <summary>How many locations exist (the next one's locationId).</summary>
	public int locationCount;
	/// <summary>The elevator cabin ("Elevator0/Shaft/Cabin"), moved between floors by the ElevatorControllers.</summary>
	public ElevatorContent elevatorContent;
	public ElevatorController elevatorFloor0, elevatorFloor1;
	public TVChannelsManager tvChannels;
}

public static partial class Scenes
{
	/// <summary>Address the AdBundleLoader asks for its more-apps info (option --more-apps).</summary>
	public static string moreAppsAddress = DefaultMoreAppsAddress;
	/// <summary>A loopback port that nothing answers, so the fetch fails quickly.</summary>
	public const string DefaultMoreAppsAddress = "http://127.0.0.1:9/moreapps/moreappsbundle";
	/// <summary>Option --full-version: the AppDefinition of the full version.</summary>
	public static bool fullVersion;

	public static void Register()
	{
		SceneManager.RegisterBuilder("Main", BuildMain);
		SceneManager.RegisterBuilder("Hospital", BuildHospital);
	}

	#region Helpers (shared with Rooms.cs)

	public static GameObject Obj(string name, Transform parent)
	{
		return Obj(name, parent, Vector3.zero);
	}

	public static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>
	/// A draggable item: the Interactable on the root with its Rigidbody and its surface and
	/// between-items colliders, a "View" child and a "Touch" child with the touch collider.
	/// </summary>
	public static Interactable Item(string name, Transform parent, Vector3 localPosition)
	{
		var go = Obj(name, parent, localPosition);
		var view = Obj("View", go.transform);
		var touch = Obj("Touch", go.transform);
		Add<BoxCollider>(touch);
		Add<Rigidbody>(go);
		var surface = Add<BoxCollider>(go);
		var between = Add<BoxCollider>(go);
		var item = Add<Interactable>(go);
		item.view = view;
		item.touchDetector = touch;
		item.surfaceCollider = surface;
		item.betweenInteractablesCollider = between;
		item.onTopLayer = 9;
		return item;
	}

	/// <summary>
	/// A character: an Item plus CharacterProperty, state controller with Animator, appearance
	/// (hair group with two haircuts), outfit bones and torso, mouth and head containers, and
	/// body part receivers "Head" and "Face" (the Touch child is the whole body).
	/// </summary>
	public static CharacterProperty Character(string name, Transform parent, Vector3 localPosition, CharacterAge age, CharacterGender gender)
	{
		var item = Item(name, parent, localPosition);
		var go = item.gameObject;
		var view = item.view.transform;
		Add<CharacterBodyPartReceiver>(item.touchDetector).bodyPart = CharacterBodyPart.WholeBody;

		Add<Animator>(Obj("Model", view));
		Add<CharacterStateController>(go);

		var hair = Obj("Hair", view, new Vector3(0, 1.6f, 0));
		Obj("Haircut1", hair.transform);
		Obj("Haircut2", hair.transform).SetActive(false);
		Obj("Haircut3", hair.transform).SetActive(false);
		Add<CharacterAppearance>(go).hairGroup = hair.transform;

		var outfit = Add<CharacterOutfit>(go);
		var body = Obj("Bones", view).transform;
		outfit.sleeveLeft = Obj("SleeveLeft", body).transform;
		outfit.sleeveRight = Obj("SleeveRight", body).transform;
		outfit.sleeveLeftDw = Obj("SleeveLeftDw", body).transform;
		outfit.sleeveRightDw = Obj("SleeveRightDw", body).transform;
		outfit.head = Obj("HeadBone", body).transform;
		outfit.bodyUp = Obj("BodyUp", body).transform;
		outfit.pelvis = Obj("Pelvis", body).transform;
		outfit.legUpLeft = Obj("LegUpLeft", body).transform;
		outfit.legUpRight = Obj("LegUpRight", body).transform;
		outfit.legDownLeft = Obj("LegDownLeft", body).transform;
		outfit.legDownRight = Obj("LegDownRight", body).transform;
		outfit.torso = Obj("Torso", view);

		var character = Add<CharacterProperty>(go);
		character.characterSpecies = CharacterSpecies.Person;
		character.characterAge = age;
		character.characterGender = gender;
		character.containerHead = Obj("HeadContainer", view, new Vector3(0, 1.7f, 0)).transform;
		character.containerMouth = Obj("MouthContainer", view, new Vector3(0, 1.4f, -0.2f)).transform;

		var head = Obj("Head", go.transform, new Vector3(0, 1.6f, 0));
		Add<BoxCollider>(head);
		Add<CharacterBodyPartReceiver>(head).bodyPart = CharacterBodyPart.Head;
		var face = Obj("Face", go.transform, new Vector3(0, 1.4f, -0.2f));
		Add<BoxCollider>(face);
		Add<CharacterBodyPartReceiver>(face).bodyPart = CharacterBodyPart.Face;
		return character;
	}

	/// <summary>A UI object with Image and Button; parent must be under a Canvas.</summary>
	public static Button UIButton(string name, Transform parent, UnityAction onClick)
	{
		var go = UI(name, parent).gameObject;
		Add<Image>(go);
		var button = Add<Button>(go);
		if (onClick != null)
		{
			button.onClick.AddListener(onClick);
		}
		return button;
	}

	public static AudioClip Clip(string name, float seconds = 1f)
	{
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	}

	/// <summary>A UI object (RectTransform) under parent.</summary>
	public static RectTransform UI(string name, Transform parent)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		return (RectTransform)go.transform;
	}

	static Image Img(string name, Transform parent)
	{
		return Add<Image>(UI(name, parent).gameObject);
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		var t = Add<Text>(UI(name, parent).gameObject);
		t.text = text;
		return t;
	}

	static RectTransform CanvasRoot(string name)
	{
		var rt = UI(name, null);
		Add<Canvas>(rt.gameObject);
		return rt;
	}

	static T Popup<T>(string name, Transform parent, out CanvasGroup group) where T : Component
	{
		var rt = UI(name, parent);
		group = Add<CanvasGroup>(rt.gameObject);
		return Add<T>(rt.gameObject);
	}

	/// <summary>Localized text with an entry per language (English first).</summary>
	static LocalizedTextCollection Loc(string english, string chinese, string spanish, string portuguese)
	{
		var loc = ScriptableObject.CreateInstance<LocalizedTextCollection>();
		loc.name = english;
		loc.localizations = new[]
		{
			new LocalizedTextCollection.LocalizationText { language = SupportedLanguage.English, text = english },
			new LocalizedTextCollection.LocalizationText { language = SupportedLanguage.Chinese, text = chinese },
			new LocalizedTextCollection.LocalizationText { language = SupportedLanguage.Spanish, text = spanish },
			new LocalizedTextCollection.LocalizationText { language = SupportedLanguage.Portuguese, text = portuguese },
		};
		return loc;
	}

	/// <summary>A group with count inactive children, each with a ParticleSystem (EffectsController's ring).</summary>
	static GameObject ParticleGroup(string name, Transform parent, int count)
	{
		var group = Obj(name, parent);
		for (int i = 0; i < count; i++)
		{
			var p = Obj(name + i, group.transform);
			Add<ParticleSystem>(p);
			p.SetActive(false);
		}
		return group;
	}

	#endregion

	#region Main

	public static void BuildMain()
	{
		// --- Game manager and its kits ---
		var game = Obj("Game", null);
		// SoundKit's Awake names its AudioListener, which renames this object "AudioListener"
		// (path "Game/AudioListener" once the scene runs).
		var soundKit = Add<SoundKit>(Obj("SoundKit", game.transform));
		soundKit.TorturialAudio = Add<AudioSource>(Obj("Tutorial", soundKit.transform));
		var analyticsKit = Add<AnalyticsKit>(Obj("AnalyticsKit", game.transform));
		var languageKit = Add<LanguageKit>(Obj("LanguageKit", game.transform));
		var storeKit = Add<StoreKit>(Obj("StoreKit", game.transform));
		storeKit.thankYouText = Loc("Thank you!", "谢谢！", "¡Gracias!", "Obrigado!");
		storeKit.messageText = Loc("Message", "消息", "Mensaje", "Mensagem");
		storeKit.onlyForParentsText = Loc("Only for parents", "仅限家长", "Solo para padres", "Só para os pais");
		storeKit.askToBuyText = Loc("Unlock the whole hospital?", "解锁整个医院？", "¿Desbloquear todo el hospital?", "Desbloquear todo o hospital?");
		storeKit.errorValidatingText = Loc("Error validating the purchase", "验证购买出错", "Error al validar la compra", "Erro ao validar a compra");
		storeKit.storeNotAvailableText = Loc("Store not available", "商店不可用", "Tienda no disponible", "Loja não disponível");
		storeKit.noText = Loc("No", "否", "No", "Não");
		storeKit.yesText = Loc("Yes", "是", "Sí", "Sim");
		var adBundleLoader = Add<AdBundleLoader>(Obj("AdBundleLoader", game.transform));
		adBundleLoader.bundleInfoPHP = moreAppsAddress;

		var appDefinition = ScriptableObject.CreateInstance<AppDefinition>();
		appDefinition.name = "HospitalAppDefinition";
		appDefinition.appNameID = "hospital";
		appDefinition.appNameString = "My Hospital";
		// The store id of the build: a number on Apple's stores, the package name on Android.
		bool apple = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer;
		appDefinition.appID = apple ? "1234567890" : "com.kidsapps.hospital";
		appDefinition.isFullVersion = fullVersion;
		appDefinition.fullVersionProtectionKey = "hospital-full-version";
		appDefinition.inAppPriceUSD = 2.99f;
		appDefinition.inAppId = "com.kidsapps.hospital.full";

		var manager = Add<GameManager>(game);
		manager.soundKit = soundKit;
		manager.analyticsKit = analyticsKit;
		manager.languageKit = languageKit;
		manager.storeKit = storeKit;
		manager.adBundleLoader = adBundleLoader;
		manager.appDefinition = appDefinition;
		manager.firstSceneName = "Hospital";

		// --- User interface: curtain, backdrop and popups ---
		var ui = CanvasRoot("Main");
		manager.userInterface = ui.gameObject;
		var uiController = Add<UIController>(ui.gameObject);
		uiController.openWindowClip = Clip("OpenWindow");
		uiController.closeWindowClip = Clip("CloseWindow");
		uiController.parentalGateRightButtonClip = Clip("GateRight");
		uiController.parentalGateWrongButtonClip = Clip("GateWrong");
		uiController.parentalGateSuccessClip = Clip("GateSuccess");
		uiController.genericButton = Clip("GenericButton");

		uiController.background = Img("Backdrop", ui);
		uiController.background.color = new Color(0, 0, 0, 0);
		uiController.background.gameObject.SetActive(false);

		uiController.parentalGate = BuildParentalGate(ui);
		SetPrivate(uiController, "parentalControlPortrait", BuildParentalControl("ParentalControlPortrait", ui));
		SetPrivate(uiController, "parentalControlLandscape", BuildParentalControl("ParentalControl", ui));
		uiController.infoTextWindow = BuildInfoWindow(ui);
		uiController.loadingWindow = BuildLoadingWindow(ui);
		BuildRateThisApp(ui);

		// The curtain is drawn over everything else.
		uiController.curtain = BuildCurtain(ui);

		// --- Android back button ---
		var android = Add<AndroidButtonController>(Obj("AndroidButton", null));
		android.quitGameTitle = Loc("Quit", "退出", "Salir", "Sair");
		android.quitGameQuestion = Loc("Do you want to quit?", "要退出吗？", "¿Quieres salir?", "Quer sair?");
		android.quitGameAffirmative = Loc("Yes", "是", "Sí", "Sim");
		android.quitGameNegative = Loc("No", "否", "No", "Não");

		// --- Intro, created last so the others have subscribed first ---
		var introGo = Obj("Intro", null);
		manager.calviLioIntro = introGo;
		var introAnimator = Add<Animator>(introGo);
		introAnimator.AddEvent("IntroAnimation", 0f, "OnIntroStarted");
		introAnimator.AddEvent("IntroAnimation", 3f, "OnIntroEnded");
		var intro = Add<Intro>(introGo);
		intro.introClip = Clip("IntroJingle", 3f);
		var introCanvas = UI("Canvas", introGo.transform);
		intro.introCanvas = Add<Canvas>(introCanvas.gameObject);
		Img("Logo", introCanvas);
	}

	static CalviLioCurtain BuildCurtain(Transform ui)
	{
		var curtainGo = UI("Curtain", ui);
		var curtain = Add<CalviLioCurtain>(curtainGo.gameObject);
		var root = UI("Root", curtainGo);
		curtain.curtainRootGroup = root;
		curtain.starBackground = Img("Stars", root);
		curtain.logo = Img("Logo", root);
		curtain.partsToBeColored = new[] { Img("Part1", root), Img("Part2", root), Img("Part3", root) };
		curtain.randomColor = true;
		return curtain;
	}

	static ParentalGate BuildParentalGate(Transform ui)
	{
		CanvasGroup group;
		var gate = Popup<ParentalGate>("ParentalGate", ui, out group);
		gate.parentalGateCanvasGroup = group;
		gate.instructionsLabel = Txt("Instructions", gate.transform);
		// Each lock is a button with its progress image as a child.
		UIButton("Pink", gate.transform, () => gate.OnLockTap("Pink"));
		UIButton("Yellow", gate.transform, () => gate.OnLockTap("Yellow"));
		UIButton("Green", gate.transform, () => gate.OnLockTap("Green"));
		gate.pinkButtonProgress = Img("Progress", gate.transform.Find("Pink"));
		gate.yellowButtonProgress = Img("Progress", gate.transform.Find("Yellow"));
		gate.greenButtonProgress = Img("Progress", gate.transform.Find("Green"));
		UIButton("Close", gate.transform, gate.OnCloseButtonTap);
		return gate;
	}

	static ParentalControl BuildParentalControl(string name, Transform ui)
	{
		CanvasGroup group;
		var pc = Popup<ParentalControl>(name, ui, out group);
		pc.parentalControlCanvasGroup = group;
		var t = pc.transform;
		var sound = UIButton("Sound", t, pc.OnTapSoundButton);
		pc.soundPreferenceBackground = sound.GetComponent<Image>();
		pc.soundPreferenceKnob = UI("Knob", sound.transform);
		var music = UIButton("Music", t, pc.OnTapMusicButton);
		pc.musicPreferenceBackground = music.GetComponent<Image>();
		pc.musicPreferenceKnob = UI("Knob", music.transform);
		UIButton("Language", t, pc.OnTapLanguageButton);
		UIButton("Rate", t, pc.OnTapRateButton);
		UIButton("Contact", t, pc.OnContactButtonTap);
		UIButton("Newsletter", t, pc.OnNewsletterButtonTap);
		UIButton("Facebook", t, pc.OnTapFacebookButton);
		UIButton("Twitter", t, pc.OnTapTwitterButton);
		UIButton("Youtube", t, pc.OnTapYoutubeButton);
		UIButton("Restore", t, pc.OnTapRestoreButton);
		UIButton("Close", t, pc.OnTapCloseButton);
		return pc;
	}

	static InfoWindow BuildInfoWindow(Transform ui)
	{
		CanvasGroup group;
		var info = Popup<InfoWindow>("Info", ui, out group);
		info.titleLabel = Txt("Title", info.transform);
		info.messageLabel = Txt("Message", info.transform);
		info.closeButton = UIButton("Close", info.transform, info.OnCloseButtonTap).gameObject;
		info.noButton = UIButton("No", info.transform, info.OnNoButtonTap).gameObject;
		info.yesButton = UIButton("Yes", info.transform, info.OnYesButtonTap).gameObject;
		info.noButtonLabel = Txt("Label", info.noButton.transform);
		info.yesButtonLabel = Txt("Label", info.yesButton.transform);
		return info;
	}

	static LoadingWindow BuildLoadingWindow(Transform ui)
	{
		CanvasGroup group;
		var loading = Popup<LoadingWindow>("Loading", ui, out group);
		loading.loadingWindowCanvasGroup = group;
		loading.background = Img("Background", loading.transform);
		loading.gear1 = UI("Gear1", loading.transform);
		loading.gear2 = UI("Gear2", loading.transform);
		loading.gear3 = UI("Gear3", loading.transform);
		return loading;
	}

	static RateThisApp BuildRateThisApp(Transform ui)
	{
		CanvasGroup group;
		var rate = Popup<RateThisApp>("Rate", ui, out group);
		rate.rateThisAppCanvasGroup = group;
		var t = rate.transform;
		rate.titleLabel = Txt("Title", t);
		rate.subtitleLabel = Txt("Subtitle", t);
		rate.starsGroup = UI("Stars", t);
		rate.starsImages = new Image[5];
		rate.starsButtons = new Button[5];
		for (int i = 0; i < 5; i++)
		{
			int star = i + 1;
			rate.starsButtons[i] = UIButton("Star" + star, rate.starsGroup, () => rate.OnStarButtonTap(star));
			rate.starsImages[i] = rate.starsButtons[i].GetComponent<Image>();
		}
		rate.rateGameTitleText = Loc("Do you like the game?", "你喜欢这个游戏吗？", "¿Te gusta el juego?", "Você gosta do jogo?");
		rate.rateGameSubtitleText = Loc("Tap a star to rate it", "点击星星评分", "Toca una estrella", "Toque uma estrela");
		rate.rateOnStoreTitleText = Loc("Thank you!", "谢谢！", "¡Gracias!", "Obrigado!");
		rate.rateOnAppStoreSubtitleText = Loc("Rate us on the App Store", "在App Store评分", "Califícanos en la App Store", "Avalie-nos na App Store");
		rate.rateOnGooglePlaySubtitleText = Loc("Rate us on Google Play", "在Google Play评分", "Califícanos en Google Play", "Avalie-nos no Google Play");
		rate.feedbackTitleText = Loc("Help us improve", "帮助我们改进", "Ayúdanos a mejorar", "Ajude-nos a melhorar");
		rate.feedbackSubtitleText = Loc("Tell us what to make better", "告诉我们哪里可以更好", "Dinos qué mejorar", "Diga-nos o que melhorar");
		rate.rateButtonText = Loc("Rate", "评分", "Calificar", "Avaliar");
		rate.feedbackButtonText = Loc("Send feedback", "发送反馈", "Enviar comentarios", "Enviar comentários");
		var buttonGroup = UI("ButtonGroup", t);
		rate.buttonGroup = Add<CanvasGroup>(buttonGroup.gameObject);
		// The button's listener is added by the popup itself after the rating.
		rate.button = UIButton("Button", buttonGroup, null);
		rate.buttonLabel = Txt("Label", rate.button.transform);
		UIButton("Close", t, rate.OnCloseButtonTap);
		// Not among UIController's popups: hidden as the scene holds it until Show.
		rate.gameObject.SetActive(false);
		return rate;
	}

	#endregion

	#region Hospital

	public static void BuildHospital()
	{
		var h = new Hospital();
		var sound = Add<SceneSound>(Obj("SceneSound", null));
		foreach (FieldInfo field in typeof(SceneSound).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(sound, Clip(field.Name));
			}
		}

		// --- Navigation and camera ---
		var navGo = Obj("Navigation", null);
		var nav = Add<SceneNavigationController>(navGo);
		var cam = Obj("Camera", navGo.transform, new Vector3(27, 2, -22.5f));
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		var blur = Add<BlurOptimized>(cam);
		var raycaster = Add<PhysicsRaycaster>(cam);
		var raycaster2D = Add<Physics2DRaycaster>(cam);
		nav.cameraTransform = cam.transform;

		// --- Effects ---
		var effectsGo = Obj("Effects", null);
		var effects = Add<EffectsController>(effectsGo);
		effects.TapParticles = ParticleGroup("Tap", effectsGo.transform, 3);
		effects.DustParticles = ParticleGroup("Dust", effectsGo.transform, 3);
		effects.SuccessParticles = ParticleGroup("Success", effectsGo.transform, 3);
		effects.LoveParticles = ParticleGroup("Love", effectsGo.transform, 3);
		effects.changeClothesParticles = ParticleGroup("Clothes", effectsGo.transform, 3);
		effects.cureParticles = ParticleGroup("Cure", effectsGo.transform, 3);
		effects.infectionParticles = ParticleGroup("Infection", effectsGo.transform, 3);
		effects.ConfettiParticles = ParticleGroup("Confetti", effectsGo.transform, 3);

		// --- TV channels (before the TVs that watch them) ---
		var tvGo = Obj("TV", null);
		var tv = Add<TVChannelsManager>(tvGo);
		tv.tvChannelsGroup = new[] { Obj("Channel0", tvGo.transform), Obj("Channel1", tvGo.transform) };
		h.tvChannels = tv;

		// --- World outside the locations: street with the facade and pedestrians (the introduction group) ---
		var street = Obj("Street", null);
		var facade = Obj("Facade", street.transform);
		var doorL = Obj("DoorL", facade.transform, new Vector3(-1.3f, 0, 0));
		var doorR = Obj("DoorR", facade.transform, new Vector3(1.3f, 0, 0));
		Pedestrian("Walker1", street.transform, true);
		Pedestrian("Walker2", street.transform, false);

		// --- UI ---
		var ui = CanvasRoot("UI");
		var uiManager = Add<GameUIManager>(ui.gameObject);

		// Title
		var titleRt = UI("Title", ui);
		var title = Add<GameTitleController>(titleRt.gameObject);
		Add<RawImage>(UI("Background", titleRt).gameObject);
		Add<AnimateUI_UV>(titleRt.Find("Background").gameObject);
		title.secondDayReward = UI("Reward", titleRt).gameObject;
		title.heartTransform = UI("Heart", titleRt);
		title.centralHopsital = UI("Hospital", titleRt);
		title.storiesImage = Img("Stories", titleRt);
		title.storiesTransform = (RectTransform)title.storiesImage.transform;
		var play = UIButton("Play", titleRt, uiManager.OnTapOnPlayButton);
		title.buttonPlayImage = play.GetComponent<Image>();
		title.buttonPlayTransform = (RectTransform)play.transform;
		UIButton("Settings", titleRt, uiManager.OnTapOnParentalControlButton);
		var moreApps = Add<MoreAppsAd>(UI("MoreApps", titleRt).gameObject);
		moreApps.icon = Add<Image>(moreApps.gameObject);
		Add<Button>(moreApps.gameObject).onClick.AddListener(moreApps.OnTap);
		moreApps.newBadge = UI("New", moreApps.transform).gameObject;
		moreApps.title = Txt("Title", moreApps.transform, "Pet Hospital");
		moreApps.subtitle = Txt("Subtitle", moreApps.transform, "Play now");
		moreApps.AppLink = "https://www.kidsapps.example/apps/pethospital";
		moreApps.Id = "pethospital";
		uiManager.GameTitleGroup = titleRt.gameObject;

		// Menu (home) and back buttons
		var menu = UIButton("Menu", ui, uiManager.OnTapOnHomeButton);
		uiManager.MenuButton = menu.gameObject;
		var back = UIButton("Back", ui, nav.GoBack);
		uiManager.backLocationButton = back.gameObject;

		// Introduction bars and splash
		var introBars = UI("IntroBars", ui);
		uiManager.GameIntroGroup = introBars.gameObject;
		uiManager.GameIntroUpperBar = UI("Upper", introBars);
		uiManager.GameIntroUpperBar.localScale = new Vector3(1, 0, 1);
		uiManager.GameIntroLowerBar = UI("Lower", introBars);
		uiManager.GameIntroLowerBar.localScale = new Vector3(1, 0, 1);
		var splash = Img("Splash", introBars);

		// Dock
		var dock = BuildDock(ui);
		uiManager.characterSelectionDock = dock;

		// Free version: lock and buy screen
		var lockRt = UI("Lock", ui);
		var lockFull = Add<LockFullVersion>(lockRt.gameObject);
		lockFull.Background = Add<Image>(lockRt.gameObject);
		lockFull.Background.color = new Color(0, 0, 0, 0);
		Add<FullVersionScrollNavigation>(lockRt.gameObject);
		lockFull.lockTransform = UI("Padlock", lockRt);
		lockFull.circleTransform = UI("Circle", lockRt);
		UIButton("Unlock", lockRt, uiManager.ShowBuyScreen);
		lockRt.gameObject.SetActive(false);
		uiManager.lockFullVersion = lockFull;

		var buyRt = UI("Buy", ui);
		var buy = BuildBuyScreen(buyRt);
		uiManager.BuyFullVersionController = buy;
		uiManager.BuyFullVersionGroup = buyRt.gameObject;
		uiManager.ScreenshotsGroup = UI("Screenshots", buyRt);

		// --- Game delegate and introduction ---
		var delegateGo = Obj("Delegate", null);
		var gameDelegate = Add<GameDelegate>(delegateGo);
		gameDelegate.GameTitle = title;
		gameDelegate.touchRaycaster = raycaster;
		gameDelegate.touchRaycaster2D = raycaster2D;
		gameDelegate.mainCamera = blur;
		gameDelegate.characterSelectionDock = dock;
		var introduction = Add<Introduction>(delegateGo);
		introduction.Splash = splash.gameObject;
		introduction.cameraTransform = cam.transform;
		introduction.dockSlider = dock.slider;
		introduction.introductionGroup = street;
		introduction.hospitalFacade = facade.transform;
		introduction.hospitalDoorL = doorL.transform;
		introduction.hospitalDoorR = doorR.transform;
		introduction.closeDoorClip = Clip("CloseDoor");
		uiManager.Introduction = introduction;

		// Buttons that need the delegate
		buy.transform.Find("Button").GetComponent<Button>().onClick.AddListener(gameDelegate.OnBuyFullVersionButtonTap);
		uiManager.BuyButtonText = Txt("Label", buy.transform.Find("Button"), "Watch a video");

		// --- Locations ---
		BuildLocations(h);
		introduction.startingLocationAfterIntroduction = h.lobby;
		uiManager.freeLocations = new[] { h.lobby, h.ambulance, h.restaurant, h.elevator0, h.elevator1, h.hallway };

		BuildRooms(h);
	}

	static CharacterSelectionDock BuildDock(Transform ui)
	{
		var dockRt = UI("Dock", ui);
		dockRt.localPosition = new Vector3(0, -450, 0);
		var dock = Add<CharacterSelectionDock>(dockRt.gameObject);
		dock.slider = Add<CharacterSelectionDockSlider>(dockRt.gameObject);
		var names = new[] { "Doctor", "Nurse", "Kid", "Baby", "Grandpa" };
		dock.characterSelectionButtons = new CharacterSelectionButton[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			var button = UIButton(names[i], dockRt, null);
			dock.characterSelectionButtons[i] = Add<CharacterSelectionButton>(button.gameObject);
		}
		return dock;
	}

	static BuyFullVersionController BuildBuyScreen(RectTransform buyRt)
	{
		var buy = Add<BuyFullVersionController>(buyRt.gameObject);
		Add<Image>(buyRt.gameObject);
		UIButton("Button", buyRt, null);
		UIButton("Close", buyRt, () => GameUIManager.I.HideBuyScreen());
		return buy;
	}

	/// <summary>A pedestrian of the introduction with every look group PedestrianIntro picks from.</summary>
	static void Pedestrian(string name, Transform parent, bool path)
	{
		var go = Obj(name, parent, new Vector3(path ? -3.5f : 3f, 0, -8));
		var p = Add<PedestrianIntro>(go);
		p.hairGroup = LookGroup("Hair", go.transform, 12, 3);
		p.eyesGroup = LookGroup("Eyes", go.transform, 3, 0);
		p.beardGroup = LookGroup("Beard", go.transform, 3, 3);
		p.neckGroup = LookGroup("Neck", go.transform, 3, 0);
		p.headGroup = LookGroup("Head", go.transform, 3, 2);
		p.leftHandsGroup = LookGroup("HandL", go.transform, 3, 0);
		p.rightHandsGroup = LookGroup("HandR", go.transform, 3, 0);
		p.leftLegsGroup = LookGroup("LegL", go.transform, 3, 0);
		p.rightLegsGroup = LookGroup("LegR", go.transform, 3, 0);
		p.timeTravel = 6f;
		p.maxDelay = 2f;
		p.pathPedestrian = path;
		p.goPath = new[] { new Vector3(-3.5f, 0, -8), new Vector3(-1, 0, -9), new Vector3(4, 0, -9) };
		p.comePath = new[] { new Vector3(4, 0, -9), new Vector3(-1, 0, -9), new Vector3(-3.5f, 0, -8) };
		p.minZ = -12f;
		p.maxZ = 4f;
		var clothes = Obj("Clothes", go.transform);
		var shirt = Add<IntroClothes>(go);
		shirt.name = "Shirt";
		shirt.clothesObjects = new[] { Obj("Shirt", clothes.transform) };
		shirt.isManClothes = true;
		shirt.isWomanClothes = true;
		var dress = Add<IntroClothes>(go);
		dress.name = "Dress";
		dress.clothesObjects = new[] { Obj("Dress", clothes.transform) };
		dress.isWomanClothes = true;
	}

	static Transform LookGroup(string name, Transform parent, int count, int subCount)
	{
		var group = Obj(name, parent).transform;
		for (int i = 0; i < count; i++)
		{
			var child = Obj(name + i, group);
			for (int j = 0; j < subCount; j++)
			{
				Obj(name + i + "_" + j, child.transform);
			}
		}
		return group;
	}

	static void BuildLocations(Hospital h)
	{
		// Ground floor
		h.lobby = Location(h, "Lobby", new Vector3(0, 0, 0));
		h.ambulance = Location(h, "Ambulance", new Vector3(0, 0, -30));
		h.restaurant = Location(h, "Restaurant", new Vector3(-20, 0, 0));
		h.elevator0 = Location(h, "Elevator0", new Vector3(20, 0, 0));
		// First floor
		h.elevator1 = Location(h, "Elevator1", new Vector3(20, 20, 0));
		h.hallway = Location(h, "Hallway", new Vector3(0, 20, 0));
		h.lab = Location(h, "Lab", new Vector3(-20, 20, 0));
		h.maternity = Location(h, "Maternity", new Vector3(40, 20, 0));
		h.kidsRoom = Location(h, "KidsRoom", new Vector3(0, 20, 20));

		// The lobby, where the game starts, scrolls sideways and rises as it goes left.
		h.lobby.allowScroll = true;
		h.lobby.locationMinCameraDistance = -2f;
		h.lobby.locationMaxCameraDistance = 2f;
		var vertical = Add<LocationCameraVerticalMovement>(h.lobby.gameObject);
		vertical.minCameraHorizontalPosition = -2f;
		vertical.verticalPositionOnMin = 10.5f;
		vertical.maxCameraHorizontalPosition = 2f;
		vertical.verticalPositionOnMax = 9.5f;
		// The lab (locked in the free version) scrolls too.
		h.lab.allowScroll = true;
		h.lab.locationMinCameraDistance = -22f;
		h.lab.locationMaxCameraDistance = -18f;

		h.lobby.visibleLocations = new[] { h.elevator0 };
		h.elevator0.visibleLocations = new[] { h.lobby };
		h.elevator1.visibleLocations = new[] { h.hallway };
		h.hallway.visibleLocations = new[] { h.elevator1 };

		// Doors between rooms (world buttons) and back targets.
		Nav("ToAmbulance", h.lobby, h.ambulance, new Vector3(0, 1, -4));
		Nav("ToRestaurant", h.lobby, h.restaurant, new Vector3(-4, 1, 0));
		Nav("ToElevator", h.lobby, h.elevator0, new Vector3(4, 1, 0));
		h.ambulance.backLocationNavigationButton = Nav("Back", h.ambulance, h.lobby, new Vector3(0, 1, 4));
		h.restaurant.backLocationNavigationButton = Nav("Back", h.restaurant, h.lobby, new Vector3(4, 1, 0));
		h.elevator0.backLocationNavigationButton = Nav("Back", h.elevator0, h.lobby, new Vector3(-4, 1, 0));
		Nav("ToHallway", h.elevator1, h.hallway, new Vector3(-4, 1, 0));
		h.hallway.backLocationNavigationButton = Nav("Back", h.hallway, h.elevator1, new Vector3(4, 1, 0));
		Nav("ToLab", h.hallway, h.lab, new Vector3(-4, 1, 0));
		Nav("ToMaternity", h.hallway, h.maternity, new Vector3(2, 1, 2));
		Nav("ToKidsRoom", h.hallway, h.kidsRoom, new Vector3(0, 1, 4));
		h.lab.backLocationNavigationButton = Nav("Back", h.lab, h.hallway, new Vector3(4, 1, 0));
		h.maternity.backLocationNavigationButton = Nav("Back", h.maternity, h.hallway, new Vector3(-4, 1, 0));
		h.kidsRoom.backLocationNavigationButton = Nav("Back", h.kidsRoom, h.hallway, new Vector3(0, 1, -4));

		// The elevator: one controller per floor, the cabin starts on the ground floor.
		h.elevatorFloor0 = Elevator(h.elevator0, 0);
		h.elevatorFloor1 = Elevator(h.elevator1, 1);
		var cabin = Obj("Cabin", h.elevatorFloor0.leftDoor.parent, new Vector3(0, 0, 3.75f));
		h.elevatorContent = Add<ElevatorContent>(cabin);
		h.elevatorFloor0.elevatorContent = h.elevatorContent;
		h.elevatorFloor1.elevatorContent = h.elevatorContent;
		h.elevatorFloor0.audioClip1 = h.elevatorFloor1.audioClip1 = Clip("ElevatorGuide1");
		h.elevatorFloor0.audioClip2 = h.elevatorFloor1.audioClip2 = Clip("ElevatorGuide2");
		ElevatorButtons(h.elevatorFloor0, h.elevator0, h.elevator1);
		ElevatorButtons(h.elevatorFloor1, h.elevator0, h.elevator1);

		// TVs in the lobby and the restaurant show the two channels.
		TV(h, h.lobby, 0);
		TV(h, h.restaurant, 1);
	}

	/// <summary>
	/// A location root: its "Interactables" group, a "Background" that scrolls it when swiped, and
	/// the camera placed 10 up and 9.7 back looking down 22 degrees.
	/// </summary>
	static LocationNavigationController Location(Hospital h, string name, Vector3 position)
	{
		var go = Obj(name, null, position);
		var loc = Add<LocationNavigationController>(go);
		loc.locationId = h.locationCount++;
		loc.locationCenter = position.x;
		loc.locationCameraPosition = position + new Vector3(0, 10, -9.7f);
		loc.locationCameraRotation = new Vector3(22, 0, 0);
		loc.locationMinCameraDistance = position.x - 2f;
		loc.locationMaxCameraDistance = position.x + 2f;
		loc.visibleLocations = new LocationNavigationController[0];
		loc.transferCharacterBackGroup = Obj("TransferBack", go.transform).transform;
		Obj("Interactables", go.transform);
		var background = Obj("Background", go.transform, new Vector3(0, 0, 5));
		Add<BoxCollider>(background);
		Add<LocationNavigationTouch>(background).locationNavigationController = loc;
		return loc;
	}

	static NavigationButton Nav(string name, LocationNavigationController from, LocationNavigationController to, Vector3 localPosition)
	{
		var go = Obj(name, from.transform, localPosition);
		Add<BoxCollider>(go);
		var button = Add<NavigationButton>(go);
		button.targetLocation = to;
		return button;
	}

	static ElevatorController Elevator(LocationNavigationController floor, int floorNum)
	{
		var elevator = Add<ElevatorController>(floor.gameObject);
		elevator.floorNum = floorNum;
		var shaft = Obj("Shaft", floor.transform, new Vector3(0, 0, 2));
		elevator.leftDoor = Obj("DoorL", shaft.transform).transform;
		elevator.rightDoor = Obj("DoorR", shaft.transform).transform;
		return elevator;
	}

	/// <summary>The floor panel: one button per floor (the elevator's off buttons) and the light.</summary>
	static void ElevatorButtons(ElevatorController elevator, params LocationNavigationController[] floors)
	{
		var floor = elevator.GetComponent<LocationNavigationController>();
		var panel = Obj("Panel", floor.transform, new Vector3(2, 1.2f, 1.5f));
		elevator.elevatorOffButtons = new GameObject[floors.Length];
		for (int i = 0; i < floors.Length; i++)
		{
			var button = Obj("Floor" + i, panel.transform, new Vector3(0, 0.3f * i, 0));
			Add<BoxCollider>(button);
			Add<NavigationButton>(button).targetLocation = floors[i];
			Add<LocationChangeElevatorDoors>(button).elevatorController = elevator;
			elevator.elevatorOffButtons[i] = button;
		}
		elevator.elevatorOnButton = Obj("Light", panel.transform).transform;
	}

	static void TV(Hospital h, LocationNavigationController location, int channel)
	{
		var tv = Add<TVChannel>(Obj("TV", location.transform, new Vector3(0, 2.5f, 4)));
		tv.channelsManager = h.tvChannels;
		tv.numChannel = channel;
	}

	#endregion

	/// <summary>Sets a private serialized field, as the scene file would.</summary>
	static void SetPrivate(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
	}
}
