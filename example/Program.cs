// The host example: builds the scenes (Scenes.cs, Rooms.cs) and feeds a player's touches, typed one
// a line on standard input (a file of them works the same). Each command prints what it caused.
//
// Time only advances with `wait S` (frames of 1/60 s) and with `key NAME`, which runs the one frame
// in which the key is down. Touch commands (tap, press, release, drag, over, at, drop, swipe) only
// dispatch their pointer events: whatever they start (tweens, coroutines, Starts of objects they
// activate) runs on the following frames, so follow them with `wait`.
//
// The commands are README.md's table. `call PATH Component.Method [ARGS]` runs a public method on a
// component of the object (jobs that are public calls, e.g. `call Main/Rate RateThisApp.Show`,
// `call Game GameManager.get_gameState`); an argument for a component parameter is an object's path
// and stands for that object's component. `help` lists the commands, lines starting with # are
// comments. Option --full-version builds the full version's AppDefinition. EXAMPLE_TRACE=1 prints
// whole stacks of exceptions.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Pointer = UnityEngine.EventSystems.Pointer;

public class Host
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public const string Help =
		"commands: wait S | tap PATH | press PATH | release | drag PATH | over PATH | at X Y | drop |\n" +
		"          swipe PATH DX | key NAME | show PATH | prefs KEY | call PATH Component.Method [ARGS] | quit";

	/// <summary>
	/// Resets the engine, registers the scenes, applies the options (--seed N, --platform NAME,
	/// --language NAME, --more-apps URL, --full-version), starts the Boot loader and runs the frames that load Main.
	/// Returns what it printed.
	/// </summary>
	public static string Start(string[] options)
	{
		return Capture(() =>
		{
			Engine.Reset();
			Scenes.Register();
			Scenes.moreAppsAddress = Scenes.DefaultMoreAppsAddress;
			Scenes.fullVersion = false;
			options = options ?? new string[0];
			for (int i = 0; i < options.Length; i++)
			{
				string option = options[i];
				string value = i + 1 < options.Length ? options[i + 1] : null;
				switch (option)
				{
					case "--seed":
						Engine.Seed(int.Parse(value, Inv)); i++;
						break;
					case "--platform":
						Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), value, true); i++;
						break;
					case "--language":
						Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), value, true); i++;
						break;
					case "--more-apps":
						Scenes.moreAppsAddress = value; i++;
						break;
					case "--full-version":
						Scenes.fullVersion = true;
						break;
					default:
						Console.WriteLine("unknown option: " + option);
						break;
				}
			}
			// The engine's first scene holds only the loader that brings in Main.
			Scenes.Add<LoadSceneOnStart>(new GameObject("Boot")).sceneName = "Main";
			Engine.Frame();
			Engine.Frame();
		});
	}

	/// <summary>Runs one command line and returns what it printed (also written to the console).</summary>
	public static string Execute(string line)
	{
		return Capture(() => Run(line));
	}

	static string Capture(Action action)
	{
		TextWriter original = Console.Out;
		var buffer = new StringWriter();
		Console.SetOut(buffer);
		try
		{
			action();
		}
		catch (Exception e)
		{
			Console.WriteLine("[exception] " + Describe(e));
		}
		finally
		{
			Console.SetOut(original);
		}
		string text = buffer.ToString();
		original.Write(text);
		return text;
	}

	static string Describe(Exception e)
	{
		if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
		// EXAMPLE_TRACE=1 prints the whole stack.
		if (Environment.GetEnvironmentVariable("EXAMPLE_TRACE") == "1") return e.ToString();
		string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
		return e.GetType().Name + ": " + e.Message + (where.Length > 0 ? " (" + where + ")" : "");
	}

	static void Run(string line)
	{
		string[] words = (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		string command = words[0].ToLowerInvariant();
		GameObject target;
		switch (command)
		{
			case "wait":
				if (!Need(words, 2)) return;
				Engine.Run(float.Parse(words[1], Inv));
				break;
			case "tap":
				if (Find(words, out target)) Pointer.Tap(target);
				break;
			case "press":
				if (Find(words, out target)) Pointer.Press(target);
				break;
			case "release":
				Pointer.Release();
				break;
			case "drag":
				if (Find(words, out target)) Pointer.BeginDrag(target);
				break;
			case "over":
				if (Find(words, out target)) Pointer.Over(target);
				break;
			case "at":
				if (!Need(words, 3)) return;
				Pointer.At(new Vector2(float.Parse(words[1], Inv), float.Parse(words[2], Inv)));
				break;
			case "drop":
				Pointer.Drop();
				break;
			case "swipe":
				if (!Need(words, 3)) return;
				if (Find(words, out target)) Pointer.Swipe(target, float.Parse(words[2], Inv));
				break;
			case "key":
				if (!Need(words, 2)) return;
				KeyCode key;
				if (!Enum.TryParse(words[1], true, out key))
				{
					Console.WriteLine("unknown key: " + words[1]);
					return;
				}
				// The key is down during the next frame only, so that frame runs here.
				Engine.PressKey(key);
				Engine.Frame();
				break;
			case "show":
				if (Find(words, out target)) Show(words[1], target);
				break;
			case "prefs":
				if (!Need(words, 2)) return;
				Prefs(words[1]);
				break;
			case "call":
				if (!Need(words, 3)) return;
				if (Find(words, out target)) Call(target, words[2], words.Skip(3).ToArray());
				break;
			case "quit":
				break;
			case "help":
				Console.WriteLine(Help);
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
		}
	}

	static bool Need(string[] words, int count)
	{
		if (words.Length >= count) return true;
		Console.WriteLine("missing argument: " + string.Join(" ", words));
		return false;
	}

	static bool Find(string[] words, out GameObject target)
	{
		target = null;
		if (!Need(words, 2)) return false;
		target = Engine.Find(words[1]);
		if (target == null)
		{
			Console.WriteLine("not found: " + words[1]);
			return false;
		}
		return true;
	}

	// ----------- show ----------- //

	static string F(float v) { return v.ToString("0.##", Inv); }
	static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
	static string C(Color c) { return "(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }

	static void Show(string path, GameObject go)
	{
		Transform t = go.transform;
		string active = go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (parent inactive)" : "inactive";
		Console.WriteLine(path + ": " + active + (Pointer.IsTouchable(go) ? ", touchable" : "")
			+ " pos " + V(t.position) + " local " + V(t.localPosition)
			+ " rot " + V(t.localRotation.eulerAngles) + " scale " + V(t.localScale)
			+ (t.childCount > 0 ? " children " + t.childCount : ""));
		foreach (Component c in go.GetComponents<Component>())
		{
			string part = Part(c);
			if (part != null) Console.WriteLine("  " + part);
		}
	}

	static string Part(Component c)
	{
		if (c is Text)
		{
			var text = (Text)c;
			return "Text \"" + (text.text ?? "").Replace("\n", "\\n") + "\" colour " + C(text.color);
		}
		if (c is Image)
		{
			var image = (Image)c;
			return "Image colour " + C(image.color) + " fill " + F(image.fillAmount);
		}
		if (c is RawImage)
		{
			var raw = (RawImage)c;
			return "RawImage uv (" + F(raw.uvRect.x) + ", " + F(raw.uvRect.y) + ")";
		}
		if (c is Graphic) return c.GetType().Name + " colour " + C(((Graphic)c).color);
		if (c is Button)
		{
			var button = (Button)c;
			return "Button " + (button.interactable ? "interactable" : "not interactable");
		}
		if (c is CanvasGroup)
		{
			var group = (CanvasGroup)c;
			return "CanvasGroup alpha " + F(group.alpha) + (group.blocksRaycasts ? "" : " blocks no raycasts");
		}
		if (c is Collider)
		{
			var collider = (Collider)c;
			return c.GetType().Name + (collider.enabled ? " enabled" : " disabled") + (collider.isTrigger ? " trigger" : "");
		}
		if (c is Rigidbody) return "Rigidbody" + (((Rigidbody)c).isKinematic ? " kinematic" : "");
		if (c is ParticleSystem) return "ParticleSystem " + (((ParticleSystem)c).isPlaying ? "playing" : "stopped");
		if (c is Animator) return "Animator state " + (((Animator)c).stateName ?? "none");
		if (c is AudioSource)
		{
			var source = (AudioSource)c;
			return "AudioSource " + (source.isPlaying ? "playing " : "stopped ") + (source.clip != null ? source.clip.name : "no clip") + (source.mute ? " muted" : "");
		}
		if (c is UnityStandardAssets.ImageEffects.BlurOptimized) return "BlurOptimized " + (((Behaviour)c).enabled ? "on" : "off");
		string ns = c.GetType().Namespace ?? "";
		if (c is Behaviour && (!(c is MonoBehaviour) || ns.StartsWith("UnityEngine") || ns.StartsWith("UnityStandardAssets")))
			return c.GetType().Name + (((Behaviour)c).enabled ? " enabled" : " disabled");
		if (c is MonoBehaviour) return c.GetType().Name + (((Behaviour)c).enabled ? "" : " disabled");
		return null;
	}

	// ----------- prefs and call ----------- //

	static void Prefs(string key)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			Console.WriteLine(key + ": not set");
			return;
		}
		string s = PlayerPrefs.GetString(key, null);
		if (s != null)
		{
			Console.WriteLine(key + ": \"" + s + "\"");
			return;
		}
		int i = PlayerPrefs.GetInt(key, int.MinValue);
		if (i != int.MinValue)
		{
			Console.WriteLine(key + ": " + i);
			return;
		}
		Console.WriteLine(key + ": " + F(PlayerPrefs.GetFloat(key)));
	}

	/// <summary>
	/// A public call on a component of the object (jobs that are public calls, e.g.
	/// `call Main/Rate RateThisApp.Show`); arguments are parsed to the parameter types.
	/// </summary>
	static void Call(GameObject go, string what, string[] args)
	{
		int dot = what.LastIndexOf('.');
		if (dot <= 0)
		{
			Console.WriteLine("call needs Component.Method: " + what);
			return;
		}
		string typeName = what.Substring(0, dot), methodName = what.Substring(dot + 1);
		Component component = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName);
		if (component == null)
		{
			Console.WriteLine("no " + typeName + " on " + go.name);
			return;
		}
		MethodInfo method = component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
			.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= args.Length
				&& m.GetParameters().Length >= args.Length && m.GetParameters().All(p => IsSimple(p.ParameterType)));
		if (method == null)
		{
			Console.WriteLine("no method " + methodName + " with " + args.Length + " simple arguments on " + typeName);
			return;
		}
		ParameterInfo[] parameters = method.GetParameters();
		var values = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			values[i] = i < args.Length ? Parse(args[i], parameters[i].ParameterType) : parameters[i].DefaultValue;
		}
		object result = method.Invoke(component, values);
		if (method.ReturnType != typeof(void)) Console.WriteLine("= " + (result ?? "null"));
	}

	// A component is typed as its object's path.
	static bool IsSimple(Type t)
	{
		return t == typeof(string) || t == typeof(int) || t == typeof(float) || t == typeof(bool) || t.IsEnum
			|| typeof(Component).IsAssignableFrom(t);
	}

	static object Parse(string s, Type t)
	{
		if (t == typeof(string)) return s;
		if (t == typeof(int)) return int.Parse(s, Inv);
		if (t == typeof(float)) return float.Parse(s, Inv);
		if (t == typeof(bool)) return bool.Parse(s);
		if (t.IsEnum) return Enum.Parse(t, s, true);
		GameObject go = Engine.Find(s);
		return go != null ? go.GetComponent(t) : null;
	}

	// ----------- main ----------- //

	static void Main(string[] args)
	{
		Start(args);
		bool echo = Console.IsInputRedirected;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
			if (line.Trim().ToLowerInvariant() == "quit") break;
			Execute(line);
		}
	}
}
