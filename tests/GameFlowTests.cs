// Game flow: start, intro, title, play, navigation, scrolling, locks, back key, scene loads, animations, interstitials, and the rules they rest on.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class GameFlowTests
{
	/// <summary>
	/// Local position, so the expected values are relative to the camera's parent.
	/// </summary>
	static Vector3 Cam { get { return Game.Find("Navigation/Camera").transform.localPosition; } }
	static bool Blur { get { return Game.Get<BlurOptimized>("Navigation/Camera").enabled; } }
	static bool Touch { get { return Game.Get<PhysicsRaycaster>("Navigation/Camera").enabled; } }
	static bool Active(string path) { return Game.Find(path).activeSelf; }
	// Scroll limit of a location 2 units wide each side on the 1920x1080 screen (LocationNavigationController.Awake).
	static readonly float Widen = (1920f / 1080f - 2.16f) * -2.4f;

	/// <summary>
	/// Records every state change from this call on, in order; the handler is never removed.
	/// </summary>
	static List<GameState> RecordStates()
	{
		var states = new List<GameState>();
		GameManager.I.gameStateChanged += () => states.Add(GameManager.I.gameState);
		return states;
	}

	[Fact]
	public void StartRunsIntroThenTitleWithBlurBannerPrefsAndTouchOff()
	{
		int day = System.DateTime.Now.DayOfYear; // the run may cross midnight
		string output = Game.Start();
		Assert.Contains("[ad] ShowBannerBottom", output);
		// The intro animation plays to its end event (3 s, from 1 s in) before the scene shows.
		output = Game.Run("wait 3.9");
		Assert.Equal(1, RoomTests.Count(output, "[sound] IntroJingle"));
		Assert.DoesNotContain("[scene] loaded Hospital", output);
		Assert.True(Game.State == GameState.AppStart && Active("Intro/Canvas"));
		output = Game.Run("wait 0.6");
		Assert.Contains("[scene] loaded Hospital", output);
		Assert.Equal(GameState.GameTitle, Game.State);
		Assert.True(Active("UI/Title") && Active("Main/Curtain/Root") && Blur && !Touch && !Active("Intro/Canvas"));
		// The title parts start at scale zero and grow in, so a later wait is needed before
		// checking them.
		Assert.Equal(Vector3.zero, Game.Find("UI/Title/Heart").transform.localScale);
		Game.Run("wait 2.5");
		Assert.Equal(1f, Game.Find("UI/Title/Hospital").transform.localScale.x, 2);
		Game.Run("wait 1");
		Assert.Equal(1f, Game.Get<Image>("UI/Title/Play").color.a, 2);
		Assert.False(Active("Main/Curtain/Root"));
		Assert.Equal(1, PlayerPrefs.GetInt("ApplicationSessions"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLoad"));
		// Either day is accepted because the run may cross midnight.
		Assert.Contains(PlayerPrefs.GetInt("FirstDay"), new[] { day, System.DateTime.Now.DayOfYear });
	}

	[Fact]
	public void PlayRunsTheIntroductionOnceThenGoesStraightToPlaying()
	{
		Game.ToTitle();
		var states = RecordStates();
		string output = Game.Run("tap UI/Title/Play", "wait 0.3");
		// Touch stays off while the intro bars play.
		Assert.True(Active("UI/IntroBars") && Touch == false);
		output += Game.Run("wait 1.7");
		// Only the first Play goes through Intro.
		Assert.Equal(new[] { GameState.Intro, GameState.Playing }, states);
		Assert.Contains("[sound] CloseDoor", output);
		Assert.Equal(new Vector3(0, 10, -9.7f), Cam);
		Assert.True(Active("Lobby") && Active("UI/Menu") && !Active("UI/IntroBars") && !Active("UI/Title") && Touch && !Blur);
		// The street belongs to the title, so it is not found while playing.
		Assert.Null(Engine.Find("Street"));
		// Dock height while playing; a locked room lowers it to −750.
		Assert.Equal(-450f, Game.Find("UI/Dock").transform.localPosition.y, 1);

		Game.Run("tap UI/Menu", "wait 0.5");
		states.Clear();
		output = Game.Run("tap UI/Title/Play", "wait 0.1");
		Assert.Equal(new[] { GameState.Playing }, states);
		Assert.DoesNotContain("CloseDoor", output);
	}

	[Fact]
	public void HomeWhilePlayingReturnsToTheTitle()
	{
		Game.ToPlaying();
		Game.Run("tap Lobby/ToRestaurant", "wait 1.2");
		Assert.True(Active("UI/Back"));
		string output = Game.Run("tap UI/Menu", "wait 0.1");
		Assert.Contains("[sound] CloseWindow", output);
		Assert.Equal(GameState.GameTitle, Game.State);
		Assert.True(Active("UI/Title") && !Active("UI/Menu") && !Active("UI/Back") && !Touch && Blur);
	}

	[Fact]
	public void HomeOutsidePlayingDoesNothing()
	{
		Game.ToTitle();
		Game.Run("tap UI/Title/Play", "wait 0.2");
		var states = RecordStates();
		// Called 0.2 s after Play, while the state is still Intro.
		string output = Game.Call(() => GameUIManager.I.OnTapOnHomeButton());
		Assert.Empty(states);
		Assert.DoesNotContain("[sound]", output);
		Assert.True(Game.WaitUntil(() => Game.State == GameState.Playing, 3));
	}

	[Fact]
	public void NavigationButtonMovesToARoomAndBackButtonReturns()
	{
		Game.ToPlaying();
		Game.Run("tap Lobby/ToRestaurant", "wait 0.5");
		// The back button appears only once the move has ended, so not at 0.5 s but by 1.2 s.
		Assert.False(Active("UI/Back"));
		Game.Run("wait 0.7");
		Assert.Equal(new Vector3(-20, 10, -9.7f), Cam);
		Assert.True(Active("Restaurant") && !Active("Lobby") && !Active("Elevator0") && Active("UI/Back"));
		Game.Run("tap UI/Back", "wait 1.2");
		Assert.Equal(new Vector3(0, 10, -9.7f), Cam);
		Assert.True(Active("Lobby") && Active("Elevator0") && !Active("Restaurant") && !Active("UI/Back"));
	}

	[Fact]
	public void ATapDuringAMoveIsIgnored()
	{
		Game.ToPlaying();
		// The second tap lands 0.3 s into the first move and must not redirect it.
		Game.Run("tap Lobby/ToRestaurant", "wait 0.3", "tap Lobby/ToAmbulance", "wait 1.2");
		Assert.Equal("Restaurant", SceneNavigationController.I.actualLocation.name);
		Assert.False(Active("Ambulance"));
	}

	[Fact]
	public void SwipeScrollsWithinLimitsAndSetsTheHeight()
	{
		Game.ToPlaying();
		Game.Run("swipe Lobby/Background -100");
		// A swipe of −100 px moves the camera +1 unit, in the opposite direction.
		Assert.Equal(1f, Cam.x, 2);
		Game.Run("swipe Lobby/Background -1000");
		Assert.Equal(2f + Widen, Cam.x, 2);
		// Height follows the scroll: 9.5 at the right limit, 10.5 at the left.
		Assert.Equal(9.5f, Cam.y, 2);
		Game.Run("swipe Lobby/Background 2000");
		Assert.Equal(-2f - Widen, Cam.x, 2);
		Assert.Equal(10.5f, Cam.y, 2);
	}

	[Fact]
	public void SwipeInARoomWithoutScrollDoesNotMove()
	{
		Game.ToPlaying();
		Game.Run("tap Lobby/ToRestaurant", "wait 1.2", "swipe Restaurant/Background -300");
		Assert.Equal(new Vector3(-20, 10, -9.7f), Cam);
	}

	[Fact]
	public void ItemHeldAtTheScreenEdgeScrollsAfterHalfASecond()
	{
		Game.ToPlaying();
		Game.Run("drag Lobby/Mug", "at 20 540", "wait 0.4");
		// Still at 0 after 0.4 s at the edge; by 0.7 s it has moved.
		Assert.Equal(0f, Cam.x, 3);
		Game.Run("wait 0.3");
		Assert.True(Cam.x < -0.5f, "no edge scroll: " + Cam.x);
		Game.Run("wait 2");
		Assert.Equal(-2f - Widen, Cam.x, 2);
		Game.Run("drop");
	}

	[Fact]
	public void LeavingTheEdgeStopsAndRearmsTheDelay()
	{
		Game.ToPlaying();
		Game.Run("drag Lobby/Mug", "at 1900 540", "wait 0.7", "at 960 540");
		float x = Cam.x;
		Assert.True(x > 0.1f);
		// Back at the edge for 0.3 s: the delay restarted, so no movement yet.
		Game.Run("wait 0.5", "at 1900 540", "wait 0.3");
		Assert.Equal(x, Cam.x, 3);
		Game.Run("wait 0.4");
		Assert.True(Cam.x > x);
		Game.Run("drop");
	}

	[Fact]
	public void LockedRoomShowsTheLockAndTheVideoUnlocksNothing()
	{
		Game.ToPlaying();
		Game.MoveTo("Hallway");
		string output = Game.Run("tap Hallway/ToLab", "wait 1.5");
		Assert.Contains("[ad] CloseBanner", output);
		Assert.Contains("[ad] ShowBigNativeBottom", output);
		Assert.True(Active("UI/Lock") && !Active("UI/Menu"));
		Assert.Equal(-750f, Game.Find("UI/Dock").transform.localPosition.y, 1);
		output = Game.Run("tap UI/Lock/Unlock", "wait 0.5", "tap UI/Buy/Button", "wait 1");
		Assert.Contains("[ad] PlayVideo", output);
		// The video was asked for but no reward was delivered, so nothing is unlocked.
		Assert.False(PlayerPrefs.HasKey("UnlockLab"));
		Assert.True(Active("UI/Lock") && Active("UI/Buy"));
		Assert.False(Game.Get<Button>("UI/Dock/Doctor").interactable);
		Game.Run("tap UI/Back", "wait 1.5");
		Assert.True(!Active("UI/Lock") && Active("UI/Menu"));
		Assert.Equal(-450f, Game.Find("UI/Dock").transform.localPosition.y, 1);
	}

	[Fact]
	public void AWatchedVideoUnlocksTheRoomAndTheDock()
	{
		// Cleared so the reward invoked below is the one this test's Buy tap stored.
		SochoSdk.heldReward = null;
		Game.ToPlaying();
		Game.MoveTo("Lab");
		Game.Run("tap UI/Lock/Unlock", "wait 0.5", "tap UI/Buy/Button");
		string output = Game.Call(() => SochoSdk.heldReward());
		Game.Run("wait 1");
		Assert.Contains("[ad] ShowBannerTop", output);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockLab"));
		Assert.True(!Active("UI/Lock") && !Active("UI/Buy") && Active("UI/Menu"));
		Assert.True(Game.Get<Button>("UI/Dock/Doctor").interactable);
		Game.MoveTo("Hallway");
		// A room once unlocked no longer swaps the banner for the big native ad.
		Assert.DoesNotContain("ShowBigNativeBottom", Game.MoveTo("Lab"));
		Assert.False(Active("UI/Lock"));
	}

	[Fact]
	public void FullVersionNeverLocks()
	{
		Game.ToPlaying("--full-version");
		Assert.True(Game.Get<Button>("UI/Dock/Doctor").interactable);
		Assert.DoesNotContain("[ad] ShowBigNativeBottom", Game.MoveTo("Lab"));
		Assert.False(Active("UI/Lock"));
	}

	[Fact]
	public void SwipeOnTheLockScrollsTheLockedRoom()
	{
		Game.ToPlaying();
		Game.MoveTo("Lab");
		Game.Run("swipe UI/Lock -100");
		// The lab sits at x = −20; the same 100 px per unit applies on the lock.
		Assert.Equal(-19f, Cam.x, 2);
	}

	[Fact]
	public void BackKeyWhilePlayingReturnsToTheTitle()
	{
		Game.ToPlaying();
		Game.Run("key Escape");
		Assert.Equal(GameState.GameTitle, Game.State);
		Assert.True(Active("UI/Title"));
	}

	[Theory]
	[InlineData("popup")]
	[InlineData("title")]
	[InlineData("loading")]
	public void BackKeyClosesThePopupAsksToQuitOrWaitsForLoading(string situation)
	{
		Game.ToPlaying();
		var ui = UIController.I;
		if (situation == "popup") Game.Call(() => GameManager.I.storeKit.AskToBuy());
		if (situation == "title") Game.Run("tap UI/Menu");
		if (situation == "loading") Game.Call(() => ui.loadingWindow.Show());
		Game.Run("wait 0.5");
		string output = Game.Run("key Escape", "wait 0.5");
		Assert.Equal(situation == "title" ? GameState.GameTitle : GameState.Playing, Game.State);
		Assert.Equal(situation == "title", output.Contains("[ad] OnQuitGame"));
		// The popup is closed in every case.
		Assert.False(Active("Main/Info"));
		Assert.Equal(situation == "loading", Active("Main/Loading"));
	}

	[Fact]
	public void LoadSceneSwapsTheSceneBehindTheCurtain()
	{
		Game.ToTitle();
		GameObject oldLobby = Game.Find("Lobby");
		Game.Call(() => GameManager.I.LoadScene("Hospital"));
		Game.Run("wait 0.1");
		Assert.True(Active("Main/Curtain/Root"));
		string output = Game.Run("wait 1");
		int unloaded = output.IndexOf("[scene] unloaded Hospital");
		// The old scene must be unloaded before the new one loads.
		Assert.True(unloaded >= 0 && output.IndexOf("[scene] loaded Hospital") > unloaded, output);
		Assert.True(oldLobby == null && Engine.Find("Lobby") != null);
		Game.Run("wait 1");
		Assert.False(Active("Main/Curtain/Root"));
	}

	[Fact]
	public void ASecondLoadDuringTheCurtainLoadsOnce()
	{
		Game.ToTitle();
		int colour = CurtainColour();
		Game.Call(() => GameManager.I.LoadScene("Hospital"));
		Game.Run("wait 0.3");
		Game.Call(() => GameManager.I.LoadScene("Hospital"));
		// A second call during the curtain still advances the colour, but the scene loads once.
		Assert.Equal((colour + 1) % 8, CurtainColour());
		string output = Game.Run("wait 3");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, @"\[scene\] loaded Hospital"));
	}

	/// <summary>
	/// Curtain palette on a 0–255 scale, by index; blue is not compared.
	/// </summary>
	static readonly float[] CurtainReds = { 255, 255, 250, 255, 140, 0, 50, 190 };
	static readonly float[] CurtainGreens = { 209, 135, 65, 80, 110, 200, 225, 222 };

	static int CurtainColour()
	{
		Color c = Game.Get<Image>("Main/Curtain/Root/Part2").color;
		for (int i = 0; i < 8; i++)
		{
			if (System.Math.Abs(c.r * 255 - CurtainReds[i]) < 0.5f && System.Math.Abs(c.g * 255 - CurtainGreens[i]) < 0.5f) return i;
		}
		// −1 when the curtain colour matches no palette entry.
		return -1;
	}

	[Fact]
	public void CurtainTakesTheNextColourOnEachShowAndWraps()
	{
		Game.ToTitle();
		var curtain = UIController.I.curtain;
		int first = CurtainColour();
		Assert.True(first >= 0);
		for (int i = 1; i <= 8; i++)
		{
			Game.Call(() => curtain.Show(() => curtain.Hide()));
			Assert.Equal((first + i) % 8, CurtainColour());
			// Long enough for the show and the hide to finish.
			Game.Run("wait 1.6");
			Assert.False(Active("Main/Curtain/Root"));
		}
		// After eight shows the index has wrapped back to first; with randomColor off the next
		// show must keep it.
		curtain.randomColor = false;
		Game.Call(() => curtain.Show(() => curtain.Hide()));
		Assert.Equal(first, CurtainColour());
	}

	// The other animations: over frames, the effects ring, the TV channels.
	[Fact]
	public void TitlePedestriansAndUVAnimateOverFrames()
	{
		Game.ToTitle();
		var walker = Game.Find("Street/Walker2").transform;
		float uv = Game.Get<RawImage>("UI/Title/Background").uvRect.x;
		Vector3 walk = walker.position, hospital = Game.Find("UI/Title/Hospital").transform.localPosition;
		Game.Run("wait 1");
		// 60 frames in one second at 0.002 per frame.
		Assert.Equal(uv + 60 * 0.002f, Game.Get<RawImage>("UI/Title/Background").uvRect.x, 3);
		Assert.NotEqual(hospital, Game.Find("UI/Title/Hospital").transform.localPosition);
		Game.Run("wait 2");
		Assert.NotEqual(walk, walker.position);
		int hairs = 0;
		foreach (Transform hair in Game.Find("Street/Walker2/Hair").transform) if (hair.gameObject.activeSelf) hairs++;
		// Exactly one hair variant is shown.
		Assert.Equal(1, hairs);
	}

	[Fact]
	public void TickerTextureScrollsWithTime()
	{
		Game.ToPlaying();
		var material = Game.Get<Renderer>("Lobby/Ticker").sharedMaterial;
		Game.Run("wait 1");
		Assert.Equal(Time.time * 0.2f, material.GetTextureOffset("_MainTex").x, 2);
	}

	[Fact]
	public void EffectsReuseTheirParticleChildrenInARing()
	{
		Game.ToPlaying();
		for (int i = 1; i <= 4; i++)
		{
			// Game.Call runs the lambda at once, so each call sees the current value of i.
			Game.Call(() => EffectsController.I.ShowTapParticles(new Vector3(i, 0, 0), true));
		}
		// Three children: the fourth effect wraps back to Tap0, while Tap1 still holds the second.
		Assert.Equal(new Vector3(4, 0, 0), Game.Find("Effects/Tap/Tap0").transform.position);
		Assert.Equal(new Vector3(2, 0, 0), Game.Find("Effects/Tap/Tap1").transform.position);
		Assert.Equal(new Vector3(3, 0, 0), Game.Find("Effects/Tap/Tap2").transform.position);
		Assert.True(Active("Effects/Tap/Tap0") && Active("Effects/Tap/Tap2"));
	}

	[Fact]
	public void TVChannelsShowWhileTheirTVsAreSeen()
	{
		Game.ToPlaying();
		Assert.True(Active("TV/Channel0") && !Active("TV/Channel1"));
		Game.Run("tap Lobby/ToRestaurant", "wait 1.2");
		Assert.True(!Active("TV/Channel0") && Active("TV/Channel1"));

		// A TV enabled before its manager's Awake (a scene's order is not fixed) is still counted.
		var managerObject = new GameObject("LateTV");
		managerObject.SetActive(false);
		var manager = managerObject.AddComponent<TVChannelsManager>();
		manager.tvChannelsGroup = new[] { new GameObject("LateChannel") };
		var viewer = new GameObject("LateViewer");
		viewer.SetActive(false);
		viewer.AddComponent<TVChannel>().channelsManager = manager;
		// The viewer is enabled first, in the same call, so it registers before the manager's
		// Awake.
		Game.Call(() => { viewer.SetActive(true); managerObject.SetActive(true); });
		Game.Run("wait 0.1");
		Assert.True(Active("LateChannel"));
	}

	[Theory]
	[InlineData(AdSdkType.PANGOLIN, "[ad] ShowInterstitialTime")]
	[InlineData(AdSdkType.OPPO, null)]
	[InlineData(AdSdkType.DEFAULT, "[ad] ShowInterstitial")]
	public void InterstitialsFollowTheAdSdkType(AdSdkType type, string ad)
	{
		Game.ToTitle();
		AdSdkType before = CytarenSdk.Instance.CurrentSdkType;
		CytarenSdk.Instance.CurrentSdkType = type;
		try
		{
			foreach (string method in new[] { "Showinstitial", "SettingShowinstitial" })
			{
				string output = Game.Run("call UI GameUIManager." + method);
				// Only the ad lines are compared; OPPO must show none from either method.
				Assert.Equal(ad == null ? new string[0] : new[] { ad }, output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[ad]")));
			}
		}
		finally
		{
			// The SDK instance is shared, so its type is restored even when an assertion fails.
			CytarenSdk.Instance.CurrentSdkType = before;
		}
	}
}
