using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, as a fresh process would (the game's statics back to their
/// first values), and drives it with the player's own commands.
/// </summary>
public static unsafe class Play
{
	/// <summary>Starts the player on a new prefs file, or on the given one (kept across starts).</summary>
	public static string Start(string prefs = null, params string[] args)
	{
		foreach (Type type in typeof(ZaltevikUIManager).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute))) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!field.IsLiteral && !field.IsInitOnly)
					field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
			// Reflection will not run a type initializer twice: call its code.
			if (type.TypeInitializer != null) ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
		}
		if (prefs == null)
		{
			prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		}
		string[] all = new string[args.Length + 2];
		all[0] = "--prefs";
		all[1] = prefs;
		args.CopyTo(all, 2);
		Program.Start(all);
		return prefs;
	}

	/// <summary>Runs player commands, one a string.</summary>
	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	/// <summary>The last draw of the last frame with that texture name or text, else null.</summary>
	public static GUIRecord Drawn(string name)
	{
		return GUI.records.FindLast(r => r.name == name);
	}

	/// <summary>Taps the middle of what the last frame drew under that name.</summary>
	public static void Tap(string name)
	{
		GUIRecord r = Drawn(name);
		Assert.True(r != null, name + " is not drawn");
		Tap(r);
	}

	/// <summary>Taps the middle of that draw.</summary>
	public static void Tap(GUIRecord r)
	{
		Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2));
	}

	/// <summary>Taps that object where the main camera shows it.</summary>
	public static void Tap(GameObject go)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, Screen.height - p.y));
	}

	/// <summary>
	/// A prefs file holding these entries: key, then an int or a string value (and the thanks-for-playing
	/// reward as given, so that its popup does not cover the menu; an entry of 0 overrides it).
	/// </summary>
	public static string Prefs(params object[] entries)
	{
		string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		string text = "i\tPREF_THX_FOR_PLAYING_REWARD\t1\n";
		for (int i = 0; i < entries.Length; i += 2)
			text += (entries[i + 1] is int ? "i" : "s") + "\t" + entries[i] + "\t" + Convert.ToString(entries[i + 1], CultureInfo.InvariantCulture) + "\n";
		File.WriteAllText(path, text);
		return path;
	}

	/// <summary>
	/// Starts the player (on those prefs and arguments), taps its way to that world and level, then waits that many
	/// seconds: after 1 the level is still panning in.
	/// </summary>
	public static void OpenLevel(string prefs, int world, int level, int wait = 1, params string[] args)
	{
		Start(prefs, args);
		Do("wait 3");
		Tap("btn_play");
		Do("wait 2");
		for (int i = 3; i < world; i++)
		{
			Tap("btn_scroll_next");
			Do("wait 1");
		}
		Tap("world" + world);
		Do("wait 2");
		Tap("btn_level_" + level);
		Do("wait " + wait);
	}

	/// <summary>Steps frames until the condition holds, at most that many seconds; whether it held.</summary>
	public static bool Until(Func<bool> condition, float seconds)
	{
		for (int frame = 0; frame < seconds * 60 && !condition(); frame++) Engine.Step();
		return condition();
	}

	/// <summary>Waits until the level runs, at most 6 seconds.</summary>
	public static void Running()
	{
		Assert.True(Until(() => ZaltevikGameManager.gameMode == ZaltevikGameManager.GAME_MODE.RUNNING, 6), "the level runs");
	}

	/// <summary>The name of the texture that object's renderer shows.</summary>
	public static string TextureOf(GameObject go)
	{
		return go.renderer.material.mainTexture.name;
	}

	/// <summary>A playing sound of the audio manager ("intro_loop", LOOP), or null.</summary>
	public static AudioSource Loop(string name)
	{
		GameObject sound = GameObject.Find("Audio: " + name + "_sound_loop");
		return sound == null ? null : sound.GetComponent<AudioSource>();
	}

	/// <summary>The menu's current screen, by its type name.</summary>
	public static string Current()
	{
		return ZaltevikGUIMenu.instance.getCurrentScreen().GetType().Name;
	}

	/// <summary>How many platform calls so far start with that text.</summary>
	public static int Calls(string prefix)
	{
		return zaltevik.ZaltevikWrapper.calls.FindAll(c => c.StartsWith(prefix)).Count;
	}
}
