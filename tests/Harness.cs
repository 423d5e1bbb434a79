// Shared base of the tests: starts the example's game (Host.Start resets the engine), runs its
// commands and finds objects by path. Static, as the engine stand-in is.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public static class Game
{
	/// <summary>Host.Start with the example's options; "--seed 1" is added when no seed is given.</summary>
	public static string Start(params string[] options)
	{
		if (Array.IndexOf(options, "--seed") < 0)
		{
			var withSeed = new string[options.Length + 2];
			withSeed[0] = "--seed";
			withSeed[1] = "1";
			options.CopyTo(withSeed, 2);
			options = withSeed;
		}
		string output = Host.Start(options);
		NoExceptions(output);
		return output;
	}

	/// <summary>Runs the example's command lines ("tap UI/Title/Play", "wait 1"); returns what they printed.</summary>
	public static string Run(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
		{
			output += Host.Execute(command);
		}
		NoExceptions(output);
		Assert.DoesNotContain("not found:", output);
		return output;
	}

	/// <summary>Fails on an exception that the engine stand-in caught and printed ("[error] NullReferenceException: ...").</summary>
	static void NoExceptions(string output)
	{
		Assert.DoesNotContain("[exception]", output);
		Assert.DoesNotMatch(@"\[error\] \w*Exception", output);
	}

	/// <summary>Runs a call into the game (a job that is a public call); returns what it printed.</summary>
	public static string Call(Action action)
	{
		TextWriter original = Console.Out;
		var buffer = new StringWriter();
		Console.SetOut(buffer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(original);
		}
		string output = buffer.ToString();
		original.Write(output);
		NoExceptions(output);
		return output;
	}

	/// <summary>The object at a path of names from a scene root; fails the test when there is none.</summary>
	public static GameObject Find(string path)
	{
		GameObject go = Engine.Find(path);
		Assert.True(go != null, "not found: " + path);
		return go;
	}

	public static T Get<T>(string path) where T : Component
	{
		T component = Find(path).GetComponent<T>();
		Assert.True(component != null, "no " + typeof(T).Name + " on " + path);
		return component;
	}

	public static GameState State { get { return GameManager.I.gameState; } }

	/// <summary>Runs frames until the condition holds, at most the given game seconds; true when it held.</summary>
	public static bool WaitUntil(Func<bool> condition, float seconds = 30f)
	{
		for (float t = 0; t < seconds; t += 1f / 60f)
		{
			if (condition()) return true;
			Engine.Frame();
		}
		return condition();
	}

	/// <summary>Starts the game and waits on the title (GameTitle, title animated, curtain gone).</summary>
	public static string ToTitle(params string[] options)
	{
		string output = Start(options);
		Assert.True(WaitUntil(() => State == GameState.GameTitle), "no title");
		return output + Run("wait 3.5");
	}

	/// <summary>Starts the game, taps play and waits through the introduction: Playing in the lobby.</summary>
	public static string ToPlaying(params string[] options)
	{
		string output = ToTitle(options) + Run("tap UI/Title/Play");
		Assert.True(WaitUntil(() => State == GameState.Playing), "not playing");
		return output + Run("wait 1");
	}

	/// <summary>
	/// Moves the camera to a location by name ("Lab") as its NavigationButton would, and waits until
	/// the move has ended; returns what it printed.
	/// </summary>
	public static string MoveTo(string location)
	{
		var target = Get<LocationNavigationController>(location);
		string output = Call(() => SceneNavigationController.I.MoveToLocation(target));
		output += Run("wait 1.2");
		Assert.True(SceneNavigationController.I.actualLocation == target, "not in " + location);
		return output;
	}
}
