// The kits: more apps, localized text, SoundKit, MessageKit and their rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using ZenraNia;

public class KitTests
{
	/// <summary>
	/// The more-apps server on a free loopback port: /info answers the bundle info, /fail a 500,
	/// /hang never answers, anything else a few bytes (the bundle). Requested paths are recorded.
	/// </summary>
	sealed class MoreAppsServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		public readonly string Base;
		public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

		public MoreAppsServer()
		{
			// Port 0 lets the system pick a free port; the probe is stopped so the listener can
			// take it.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Base = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(Base);
			listener.Start();
			Task.Run(Serve);
		}

		async Task Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				// GetContextAsync throws once the listener is closed, which ends this loop.
				try { context = await listener.GetContextAsync(); } catch { return; }
				string path = context.Request.Url.AbsolutePath;
				Requests.Enqueue(path);
				// The context is left open, so the client never gets a reply.
				if (path == "/hang") continue;
				// The info points both bundle paths back at this server.
				string body = path == "/info" ? "{\"bundleversion\":3,\"bundlepathios\":\"" + Base + "ios\",\"bundlepathandroid\":\"" + Base + "android\"}" : "bundle";
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = path == "/fail" ? 500 : 200;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		public int Count(string path) { return Requests.Count(p => p == path); }

		public void Dispose() { listener.Close(); }
	}

	/// <summary>Runs frames while real requests complete, at most 5 s of real time.</summary>
	static bool WaitFor(Func<bool> condition)
	{
		// Real time, since the requests go over a real socket.
		DateTime end = DateTime.UtcNow.AddSeconds(5);
		while (!condition())
		{
			if (DateTime.UtcNow > end) return false;
			Engine.Frame();
			Thread.Sleep(2);
		}
		// Ten more frames let callbacks that follow completion run before asserting.
		for (int i = 0; i < 10; i++) { Engine.Frame(); Thread.Sleep(2); }
		return true;
	}

	static int Now { get { return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds; } }

	[Fact]
	public void MoreAppsInfoIsFetchedStoredAndTheBundleDownloadLoadsNothing()
	{
		using (var server = new MoreAppsServer())
		{
			Game.Start("--more-apps", server.Base + "info");
			Assert.True(WaitFor(() => server.Count("/android") == 1), string.Join(",", server.Requests));
			Assert.Equal(server.Base + "android", PlayerPrefs.GetString("AdBundleLoaderPath"));
			Assert.Equal(3, PlayerPrefs.GetInt("AdBundleLoaderLastVersion"));
			// Stored as Unix seconds within the last minute.
			Assert.InRange(PlayerPrefs.GetInt("AdBundleLoaderLastDate"), Now - 60, Now);
			Assert.False(GameManager.I.adBundleLoader.isAdBundleLoaded);
		}
	}

	[Theory]
	[InlineData(6, 5, "info", "/hang /cached")]         // checked 6 days ago: the cached path, no fetch
	[InlineData(-1, 5, "fail", "/hang /fail /cached")]  // the fetch fails: the cached path
	[InlineData(-1, 0, "fail", "/hang /fail")]          // the fetch fails, nothing cached: no download
	public void MoreAppsReusesTheCacheWithinSevenDaysAndAfterAnError(int daysAgo, int cachedVersion, string info, string requests)
	{
		using (var server = new MoreAppsServer())
		{
			// The game's own loader is pointed at /hang, which is why /hang is in every expected
			// list.
			Game.Start("--more-apps", server.Base + "hang");
			// A negative daysAgo stands for never checked, stored as 0.
			int lastDate = daysAgo < 0 ? 0 : Now - daysAgo * 86400;
			PlayerPrefs.SetInt("AdBundleLoaderLastDate", lastDate);
			PlayerPrefs.SetInt("AdBundleLoaderLastVersion", cachedVersion);
			if (cachedVersion != 0) PlayerPrefs.SetString("AdBundleLoaderPath", server.Base + "cached");
			new GameObject("Loader").AddComponent<AdBundleLoader>().bundleInfoPHP = server.Base + info;
			string last = requests.Split(' ').Last();
			Assert.True(WaitFor(() => server.Count(last) == 1), string.Join(",", server.Requests));
			// Gives any further request time to arrive before the list is compared.
			Thread.Sleep(100);
			Game.Run("wait 0.2");
			// Compared without order, as the two loaders run concurrently.
			Assert.Equal(requests.Split(' ').OrderBy(r => r), server.Requests.OrderBy(r => r));
			Assert.Equal(lastDate, PlayerPrefs.GetInt("AdBundleLoaderLastDate"));
			Assert.Equal(cachedVersion, PlayerPrefs.GetInt("AdBundleLoaderLastVersion"));
		}
	}

	static LocalizedTextCollection Texts(params object[] pairs)
	{
		var texts = ScriptableObject.CreateInstance<LocalizedTextCollection>();
		// An odd number of arguments throws IndexOutOfRangeException on the last pair.
		texts.localizations = new LocalizedTextCollection.LocalizationText[pairs.Length / 2];
		for (int i = 0; i < pairs.Length; i += 2)
		{
			texts.localizations[i / 2] = new LocalizedTextCollection.LocalizationText { language = (SupportedLanguage)pairs[i], text = (string)pairs[i + 1] };
		}
		return texts;
	}

	[Fact]
	public void LocalizedTextUsesTheCurrentLanguageWithNewLines()
	{
		Game.Start("--language", "Spanish");
		Assert.Equal("Sí", GameManager.I.storeKit.yesText.localizedText);
		Assert.Equal("Hola\nmundo", Texts(SupportedLanguage.English, "Hello", SupportedLanguage.Spanish, "Hola<n>mundo").localizedText);
	}

	[Fact]
	public void LocalizedTextFallsBackToTheFirstEntry()
	{
		Game.Start();
		Assert.Equal(SupportedLanguage.Chinese, GameManager.I.languageKit.GetLanguage());
		// The fallback entry keeps its <n> unreplaced.
		Assert.Equal("Hi<n>there", Texts(SupportedLanguage.English, "Hi<n>there", SupportedLanguage.Spanish, "Hola").localizedText);
	}

	[Fact]
	public void PlayClipTakesAFreeSourceOfItsChannelElseTheFirst()
	{
		Game.Start();
		var kit = GameManager.I.soundKit;
		AudioClip clip = Scenes.Clip("Long", 5f);
		var sources = new List<AudioSource>();
		string output = Game.Call(() =>
		{
			// With a 5 s clip still playing on all four SFX sources, the fifth call reuses the
			// first.
			for (int i = 0; i < 5; i++) sources.Add(kit.PlayClip(clip, SoundKitChannel.SFX_CHANNEL));
			sources.Add(kit.PlayClip(clip, SoundKitChannel.VOICE_CHANNEL));
			sources.Add(kit.PlayClip(clip, SoundKitChannel.VOICE_CHANNEL));
		});
		Assert.Equal(7, output.Split('\n').Count(l => l == "[sound] Long"));
		Assert.Equal(4, sources.Take(4).Distinct().Count());
		Assert.Same(sources[0], sources[4]);
		Assert.Same(sources[5], sources[6]);
		Assert.DoesNotContain(sources[5], sources.Take(4));
		int count = kit.GetComponents<AudioSource>().Length;
		AudioSource added = kit.CreateEmptyChannel();
		Assert.Equal(count + 1, kit.GetComponents<AudioSource>().Length);
		Assert.False(added.playOnAwake);
	}

	[Fact]
	public void PreferencesMuteTheirChannels()
	{
		Game.Start();
		var kit = GameManager.I.soundKit;
		AudioClip clip = Scenes.Clip("Beep", 0.1f);
		var changes = new List<bool>();
		kit.onMusicPreferenceChanged += on => changes.Add(on);
		Func<SoundKitChannel, bool> heard = channel => Game.Call(() => kit.PlayClip(clip, channel)).Contains("[sound] Beep");
		kit.ToggleMusicPreference();
		Assert.Equal(new[] { false }, changes);
		Assert.False(heard(SoundKitChannel.MUSIC_CHANNEL));
		Assert.True(heard(SoundKitChannel.SFX_CHANNEL) && heard(SoundKitChannel.VOICE_CHANNEL));
		kit.ToggleSoundPreference();
		kit.ToggleMusicPreference();
		Assert.True(heard(SoundKitChannel.MUSIC_CHANNEL));
		Assert.False(heard(SoundKitChannel.SFX_CHANNEL) || heard(SoundKitChannel.VOICE_CHANNEL));
	}

	[Fact]
	public void MessageKitPostsToTheLastAddedFirstUntilRemovedOrCleared()
	{
		const int id = 90001;
		var calls = new List<string>();
		Action a = () => calls.Add("a"), b = () => calls.Add("b");
		// MessageKit is static, so the table is cleared first in case state remains from another
		// test.
		MessageKit.ClearMessageTable(id);
		MessageKit.AddObserver(id, a);
		MessageKit.AddObserver(id, b);
		// Adding a again neither calls it twice nor moves it ahead of b.
		MessageKit.AddObserver(id, a);
		MessageKit.Post(id);
		Assert.Equal(new[] { "b", "a" }, calls);
		calls.Clear();
		MessageKit.RemoveObserver(id, b);
		// Removing under another id leaves this table untouched.
		MessageKit.RemoveObserver(id + 1, a);
		MessageKit.Post(id);
		Assert.Equal(new[] { "a" }, calls);
		calls.Clear();
		MessageKit.ClearMessageTable(id);
		MessageKit.Post(id);
		Assert.Empty(calls);
	}
}
