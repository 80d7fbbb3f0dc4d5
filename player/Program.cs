using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays the part of Unity's player: builds the scenes, loads MainMenu and runs frames on the
/// commands read from standard input (see README.md, "Start").
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Start(args);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Command(line)) return;
		}
		Engine.SendToAll("OnApplicationQuit");
	}

	/// <summary>Sets the screen and the prefs file, registers the scenes and loads MainMenu.</summary>
	public static void Start(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string prefs = "prefs.txt";
		int width = 960, height = 640;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--prefs") prefs = args[++i];
			else if (args[i] == "--size")
			{
				string[] size = args[++i].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		Engine.Reset();
		Screen.SetResolution(width, height, true);
		PlayerPrefs.Open(prefs);
		Scenes.Register();
		Engine.LoadScene("MainMenu");
	}

	/// <summary>Runs one command line; false once the player quits.</summary>
	public static bool Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		switch (words[0])
		{
			case "tap":
				Vector3 pixel = new Vector3(float.Parse(words[1]), Screen.height - float.Parse(words[2]), 0);
				Input.SetMouse(pixel, true, true, false);
				Engine.Step();
				Input.SetMouse(pixel, false, false, true);
				Engine.Step();
				break;
			case "key":
				Input.SetKeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
				Engine.Step();
				break;
			case "wait":
				Engine.Run(float.Parse(words[1]));
				break;
			case "screen":
				PrintScreen();
				break;
			case "move":
				// The name may hold spaces: the last two words are X and Y.
				string name = string.Join(" ", words, 1, words.Length - 3);
				GameObject found = GameObject.Find(name);
				if (found == null)
				{
					Console.WriteLine("no object " + name);
					break;
				}
				Transform moved = found.transform;
				moved.position = new Vector3(float.Parse(words[words.Length - 2]), float.Parse(words[words.Length - 1]), moved.position.z);
				Engine.Step();
				break;
			case "background":
			case "foreground":
				Engine.SendToAll("OnApplicationPause", words[0] == "background");
				Engine.Step();
				break;
			case "quit":
				Engine.SendToAll("OnApplicationQuit");
				return false;
		}
		return true;
	}

	/// <summary>
	/// What the last frame drew: its GUI records, then the enabled renderers of active scene
	/// objects with their pixel position (y from the top, as for tap).
	/// </summary>
	static void PrintScreen()
	{
		foreach (GUIRecord r in GUI.records)
		{
			Console.WriteLine("{0} {1} x={2:0} y={3:0} w={4:0} h={5:0} alpha={6:0.##}", r.kind, string.IsNullOrEmpty(r.name) ? "-" : r.name, r.rect.x, r.rect.y, r.rect.width, r.rect.height, r.alpha);
		}
		Camera camera = Camera.main;
		if (camera == null) return;
		foreach (Renderer r in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
		{
			if (!r.enabled) continue;
			Vector3 p = camera.WorldToScreenPoint(r.transform.position);
			Texture texture = r.sharedMaterial == null ? null : r.sharedMaterial.mainTexture;
			Console.WriteLine("renderer {0} {1} x={2:0} y={3:0}", r.gameObject.name, texture == null ? "-" : texture.name, p.x, Screen.height - p.y);
		}
	}
}
