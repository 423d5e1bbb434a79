// Menus and popups: parental control and gate, rating, store dialogs, popup stack, loading window, more-apps ad, and the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests
{
	static bool Blur { get { return Game.Get<BlurOptimized>("Navigation/Camera").enabled; } }
	static bool Active(string path) { return Game.Find(path).activeSelf; }
	static string Text(string path) { return Game.Get<Text>(path).text; }
	/// <summary>
	/// Keeps only lines starting with "[url] " and drops that 6-character prefix, in printed order,
	/// so tests comparing arrays also check the order of the addresses.
	/// </summary>
	static string[] Urls(string output) { return output.Split('\n').Where(l => l.StartsWith("[url] ")).Select(l => l.Substring(6)).ToArray(); }

	/// <summary>The lock the gate asks for and how many taps, read from its text.</summary>
	static string GateLock(out int taps)
	{
		string text = Text("Main/ParentalGate/Instructions");
		// The instructions ask for 3 or 4 taps, so the last digit in the text is the whole count;
		// subtracting '0' turns the character into its value, e.g. '4' - '0' = 4.
		taps = text.Last(char.IsDigit) - '0';
		// The first entry of each row is the lock's object name under ParentalGate; the other two
		// are the words the instructions may use for that lock.
		string[][] words = { new[] { "Pink", "粉色", "pink" }, new[] { "Yellow", "黄色", "yellow" }, new[] { "Green", "绿色", "green" } };
		// Only the word right after the colour tag counts. Single throws unless exactly one lock
		// is named, so a text naming no lock or two locks fails here.
		return words.Single(w => text.Contains("<color=#9f6cfa>" + w[1]) || text.Contains("<color=#9f6cfa>" + w[2]))[0];
	}

	static string PassGate()
	{
		int taps;
		string lockName = GateLock(out taps);
		string output = "";
		for (int i = 0; i < taps; i++) output += Game.Run("tap Main/ParentalGate/" + lockName);
		// The callback runs between 0.45 and 0.55 s after the last tap, so 0.6 s leaves the gate
		// closed and its callback done.
		return output + Game.Run("wait 0.6");
	}

	[Fact]
	public void ParentalControlTogglesSoundMusicLanguageAndOpensAddresses()
	{
		Game.ToTitle();
		var sound = GameManager.I.soundKit;
		Game.Run("tap UI/Title/Settings", "wait 0.4");
		Assert.True(Active("Main/ParentalControl") && !Active("Main/ParentalControlPortrait"));
		// A knob at +25 means on and at -25 means off; both preferences start on.
		Assert.Equal(25f, Game.Find("Main/ParentalControl/Sound/Knob").transform.localPosition.x, 1);
		Assert.Equal(25f, Game.Find("Main/ParentalControl/Music/Knob").transform.localPosition.x, 1);
		Assert.Contains("[sound] GenericButton", Game.Run("tap Main/ParentalControl/Music", "wait 0.4"));
		Assert.False(sound.GetMusicPreference());
		Assert.Equal(-25f, Game.Find("Main/ParentalControl/Music/Knob").transform.localPosition.x, 1);
		// Sound was switched off by this tap, so its own click is silent. The music tap before it
		// still clicked.
		Assert.DoesNotContain("[sound]", Game.Run("tap Main/ParentalControl/Sound", "wait 0.4"));
		Assert.False(sound.GetSoundPreference());
		Assert.Equal(-25f, Game.Find("Main/ParentalControl/Sound/Knob").transform.localPosition.x, 1);

		// Three taps bring the language back to where it started, so the cycle holds three
		// languages.
		Assert.Equal("Chinese", PlayerPrefs.GetString("LanguagePreference"));
		Game.Run("tap Main/ParentalControl/Language");
		Assert.Equal("Spanish", PlayerPrefs.GetString("LanguagePreference"));
		Game.Run("tap Main/ParentalControl/Language", "tap Main/ParentalControl/Language");
		Assert.Equal("Chinese", PlayerPrefs.GetString("LanguagePreference"));
		Assert.Equal(ZenraNia.SupportedLanguage.Chinese, GameManager.I.languageKit.GetLanguage());

		// Six buttons give seven addresses: Facebook prints the app profile first, then the web
		// page.
		string urls = Game.Run("tap Main/ParentalControl/Rate", "tap Main/ParentalControl/Contact", "tap Main/ParentalControl/Newsletter",
			"tap Main/ParentalControl/Facebook", "tap Main/ParentalControl/Twitter", "tap Main/ParentalControl/Youtube");
		Assert.Equal(new[] { "market://details?id=com.kidsapps.hospital", "https://www.calvilio.com/support", "http://calvilio.com/newsletter",
			"fb://profile/100000000000000", "http://www.facebook.com/100000000000000", "https://twitter.com/calvilio", "https://www.youtube.com/user/CalviLio" },
			Urls(urls));
		// Six seconds cover the whole restore; neither the loading window nor a message may be
		// left open.
		Game.Run("tap Main/ParentalControl/Restore", "wait 6");
		Assert.False(Active("Main/Loading") || Active("Main/Info"));
		Game.Run("tap Main/ParentalControl/Close", "wait 0.3");
		Assert.False(Active("Main/ParentalControl"));
	}

	[Theory]
	[InlineData("IPhonePlayer", null, "Rate", "https://itunes.apple.com/app/apple-store/id1234567890")]
	[InlineData("OSXPlayer", null, "Rate", null)]
	[InlineData("Android", "Spanish", "Contact", "https://www.calvilio.com/support?lang=es")]
	public void ParentalControlAddressesFollowPlatformAndLanguage(string platform, string language, string button, string url)
	{
		// Without a language argument, the default device language is kept.
		Game.ToTitle(language == null ? new[] { "--platform", platform } : new[] { "--platform", platform, "--language", language });
		string output = Game.Run("tap UI/Title/Settings", "wait 0.4", "tap Main/ParentalControl/" + button);
		Assert.Equal(url == null ? new string[0] : new[] { url }, Urls(output));
	}

	[Fact]
	public void GateRightTapsFillTheLockThenCloseAndRunTheCallback()
	{
		Game.ToTitle();
		int called = 0, taps;
		Game.Call(() => UIController.I.parentalGate.Show("test", () => called++));
		string lockName = GateLock(out taps);
		Assert.Matches(@"^点击 <color=#9f6cfa>(粉色|黄色|绿色) 锁 [34] 次</color> 继续$", Text("Main/ParentalGate/Instructions"));
		// One tap short of the count leaves the lock filled to (taps - 1) / taps, e.g. 3 of 4 taps
		// is 0.75.
		for (int i = 1; i < taps; i++) Game.Run("tap Main/ParentalGate/" + lockName);
		Game.Run("wait 0.4");
		Assert.Equal((taps - 1f) / taps, Game.Get<Image>("Main/ParentalGate/" + lockName + "/Progress").fillAmount, 2);
		string output = Game.Run("tap Main/ParentalGate/" + lockName, "tap Main/ParentalGate/" + lockName, "wait 0.45");
		Assert.Contains("[sound] GateSuccess", output);
		Assert.Equal(0, called);
		Game.Run("wait 0.1");
		Assert.Equal(1, called);
		Assert.False(Active("Main/ParentalGate"));
	}

	[Fact]
	public void GateWrongTapEmptiesAllLocksAndRestartsTheCount()
	{
		Game.ToTitle();
		int called = 0, taps;
		Game.Call(() => UIController.I.parentalGate.Show("test", () => called++));
		string lockName = GateLock(out taps);
		// Any lock other than the one asked for.
		string wrong = new[] { "Pink", "Yellow", "Green" }.First(n => n != lockName);
		for (int i = 1; i < taps; i++) Game.Run("tap Main/ParentalGate/" + lockName);
		// Taps on the right lock before the wrong tap do not count, and one right tap afterwards
		// does not pass the gate.
		Assert.Contains("[sound] GateWrong", Game.Run("tap Main/ParentalGate/" + wrong, "wait 0.4"));
		Assert.Equal(0f, Game.Get<Image>("Main/ParentalGate/" + lockName + "/Progress").fillAmount, 3);
		Game.Run("tap Main/ParentalGate/" + lockName, "wait 0.6");
		Assert.Equal(0, called);
		Assert.True(Active("Main/ParentalGate"));
		PassGate();
		Assert.Equal(1, called);
	}

	[Fact]
	public void GateCloseButtonClosesWithoutTheCallback()
	{
		Game.ToTitle();
		int called = 0;
		Game.Call(() => UIController.I.parentalGate.Show("test", () => called++));
		Game.Run("tap Main/ParentalGate/Close", "wait 0.5");
		Assert.False(Active("Main/ParentalGate"));
		Assert.Equal(0, called);
	}

	[Fact]
	public void GateTextIsEnglishForAnUnsupportedDeviceLanguage()
	{
		Game.ToTitle("--language", "Portuguese"); // not supported: the first language, English
		Game.Call(() => UIController.I.parentalGate.Show("test", () => { }));
		Assert.Matches(@"^Tap the <color=#9f6cfa>(pink|yellow|green) lock [34] times</color> to continue$", Text("Main/ParentalGate/Instructions"));
	}

	[Fact]
	public void FiveStarsOfferTheStoreBehindTheGate()
	{
		Game.ToTitle();
		Game.Run("call Main/Rate RateThisApp.Show", "wait 0.4");
		Assert.True(Active("Main/Rate"));
		// Unlit stars use this grey and lit stars the yellow below.
		Assert.Equal(new Color(0.87f, 0.87f, 0.89f), Game.Get<Image>("Main/Rate/Stars/Star1").color);
		Game.Run("tap Main/Rate/Stars/Star5");
		Assert.Equal(new Color(1f, 0.88f, 0.157f), Game.Get<Image>("Main/Rate/Stars/Star5").color);
		// The thank-you text and the stored version appear only after the rating settles, which
		// takes about 4 s.
		Game.Run("wait 4");
		Assert.Equal("1.0", PlayerPrefs.GetString("LastRateVersion"));
		Assert.Equal("谢谢！", Text("Main/Rate/Title"));
		Assert.Equal("在Google Play评分", Text("Main/Rate/Subtitle"));
		Game.Run("tap Main/Rate/ButtonGroup/Button", "wait 0.4");
		Assert.True(Active("Main/ParentalGate"));
		Assert.Contains("[url] market://details?id=com.kidsapps.hospital", PassGate());
	}

	[Fact]
	public void OnlyTheLastStarCountsAndFewerThanFiveOfferFeedback()
	{
		Game.ToTitle("--language", "Spanish");
		// Tapping Star2 after Star5 replaces the rating, so Star3 goes back to grey and stays
		// tappable.
		Game.Run("call Main/Rate RateThisApp.Show", "wait 0.4", "tap Main/Rate/Stars/Star5", "wait 0.5", "tap Main/Rate/Stars/Star2", "wait 0.7");
		Assert.Equal(new Color(0.87f, 0.87f, 0.89f), Game.Get<Image>("Main/Rate/Stars/Star3").color);
		Assert.True(Game.Get<Button>("Main/Rate/Stars/Star3").interactable);
		// Together with the earlier waits, this passes the time the rating takes to settle.
		Game.Run("wait 3.3");
		Assert.Equal("Ayúdanos a mejorar", Text("Main/Rate/Title"));
		Game.Run("tap Main/Rate/ButtonGroup/Button", "wait 0.4");
		// A rating below five leads to the help page, still behind the gate.
		Assert.Equal(new[] { "https://www.kidsapps.example/ayuda/" }, Urls(PassGate()));
	}

	[Fact]
	public void RateShowsOncePerVersionAndItsButtonWaitsForTheRating()
	{
		Game.ToTitle();
		// Before any star is tapped, the button does not open the gate.
		Game.Run("call Main/Rate RateThisApp.Show", "wait 0.4", "tap Main/Rate/ButtonGroup/Button", "wait 0.4");
		Assert.False(Active("Main/ParentalGate"));
		Game.Run("tap Main/Rate/Close", "wait 0.4");
		// Once the current version is stored, Show does nothing.
		PlayerPrefs.SetString("LastRateVersion", Application.version);
		Game.Run("call Main/Rate RateThisApp.Show", "wait 0.4");
		Assert.False(Active("Main/Rate"));
	}

	[Fact]
	public void StoreDialogsShowNotAvailableAndAskToBuy()
	{
		Game.ToTitle();
		var store = GameManager.I.storeKit;
		// The test run has no working store, so buying shows a message with only Close.
		Game.Call(() => store.BuyProductID("com.kidsapps.hospital.full"));
		Assert.Equal("消息", Text("Main/Info/Title"));
		Assert.Equal("商店不可用", Text("Main/Info/Message"));
		Assert.True(Active("Main/Info/Close") && !Active("Main/Info/No") && !Active("Main/Info/Yes"));
		Game.Run("tap Main/Info/Close", "wait 0.3");
		Assert.False(Active("Main/Info"));

		Game.Call(() => store.AskToBuy());
		Assert.Equal("解锁整个医院？", Text("Main/Info/Message"));
		Assert.Equal("是", Text("Main/Info/Yes/Label"));
		Assert.True(!Active("Main/Info/Close") && Active("Main/Info/No") && Active("Main/Info/Yes"));
		// No only closes the message; Yes starts the video ad.
		Assert.DoesNotContain("[ad]", Game.Run("tap Main/Info/No", "wait 0.3"));
		Assert.False(Active("Main/Info"));
		Game.Call(() => store.AskToBuy());
		Assert.Contains("[ad] PlayVideo", Game.Run("tap Main/Info/Yes", "wait 0.3"));
		Assert.False(Active("Main/Info"));
	}

	[Fact]
	public void PopupOverAnotherPutsItInStandbyAndBringsItBack()
	{
		Game.ToPlaying();
		Assert.False(Blur);
		Game.Call(() => GameManager.I.storeKit.AskToBuy());
		Game.Run("wait 0.4");
		Assert.True(Blur && Active("Main/Backdrop"));
		Assert.Equal(0.5f, Game.Get<Image>("Main/Backdrop").color.a, 2);
		Game.Call(() => UIController.I.parentalGate.Show("test", () => { }));
		Game.Run("wait 0.3");
		// A second popup puts the first in standby, hiding it without closing it. Closing the
		// second brings the first back as the actual popup.
		Assert.False(Active("Main/Info"));
		Game.Run("tap Main/ParentalGate/Close", "wait 0.3");
		Assert.True(Active("Main/Info") && Blur && Active("Main/Backdrop"));
		Assert.True(UIController.I.actualPopup == UIController.I.infoTextWindow);
		Game.Run("tap Main/Info/No", "wait 0.4");
		Assert.False(Blur || Active("Main/Backdrop") || Active("Main/Info"));
	}

	[Fact]
	public void GateSuccessClosesEveryPopupInStandby()
	{
		Game.ToPlaying();
		Game.Call(() => GameManager.I.storeKit.AskToBuy());
		Game.Call(() => UIController.I.parentalGate.Show("test", () => { }));
		Game.Run("wait 0.3");
		// A passed gate also closes the popup waiting in standby, so no popup, backdrop or blur is
		// left.
		PassGate();
		Game.Run("wait 0.4");
		Assert.False(Active("Main/Info") || Active("Main/ParentalGate") || Active("Main/Backdrop") || Blur);
		Assert.Null(UIController.I.actualPopup);
	}

	[Fact]
	public void ShowingTheSamePopupTwiceNeedsOneClose()
	{
		Game.ToPlaying();
		var store = GameManager.I.storeKit;
		// The same popup shown twice must need only one Close to clear the blur and backdrop.
		Game.Call(() => { store.BuyProductID("x"); store.BuyProductID("x"); });
		Game.Run("wait 0.3", "tap Main/Info/Close", "wait 0.4");
		Assert.False(Blur || Active("Main/Backdrop"));
	}

	[Fact]
	public void LoadingWindowSpinsTheGearsUntilClosed()
	{
		Game.ToTitle();
		var loading = UIController.I.loadingWindow;
		Game.Call(() => loading.Show());
		Game.Run("wait 0.25");
		Assert.True(loading.isLoading && Active("Main/Loading"));
		// After 0.25 s the gears sit at 45° and -45°, which reads as 315°: they turn in opposite
		// directions at 180°/s.
		Assert.Equal(45f, Game.Find("Main/Loading/Gear1").transform.localEulerAngles.z, 0);
		Assert.Equal(315f, Game.Find("Main/Loading/Gear2").transform.localEulerAngles.z, 0);
		Game.Call(() => loading.Close());
		// Close stops the gears at once, so the angle read right after it must not change during
		// the wait.
		float z = Game.Find("Main/Loading/Gear1").transform.localEulerAngles.z;
		Game.Run("wait 0.3");
		Assert.False(loading.isLoading || Active("Main/Loading"));
		Assert.Equal(z, Game.Find("Main/Loading/Gear1").transform.localEulerAngles.z);
	}

	[Fact]
	public void MoreAppsAdOpensItsAddressAfterTheGate()
	{
		Game.ToTitle();
		// More Apps opens the gate first; no address is opened until the gate is passed.
		Assert.DoesNotContain("[url]", Game.Run("tap UI/Title/MoreApps", "wait 0.3"));
		Assert.True(Active("Main/ParentalGate"));
		Assert.Contains("[url] https://www.kidsapps.example/apps/pethospital", PassGate());
	}
}
