using System;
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
		Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2));
	}
}
