using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using zaltevik;

/// <summary>
/// P3: the account and the profile sync, against the profile server stand-in (one for the test process, on a free
/// loopback port), which the game reaches through HTTP_PROXY as the player does.
/// </summary>
public class ProfileTests : IDisposable
{
	static readonly string sServer = StartServer();

	public ProfileTests()
	{
		Environment.SetEnvironmentVariable("HTTP_PROXY", sServer);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("HTTP_PROXY", null);
	}

	[Fact]
	public void P3_AccountSignsInAndStarsSyncWithTheServer()
	{
		string prefs = Play.Start();
		Play.Do("wait 3");
		Play.Tap("btn_account");
		Assert.True(ZaltevikWrapper.getInstance().isAccountCreated());
		string udid = ZaltevikWrapper.getInstance().getDeviceUDID();
		Send(udid, "1,1,3", "1,2,2", "2,1,1", "3,1,1", "4,20,3");

		Play.Start(prefs);
		Play.Do("wait 3");
		Assert.Equal(new[] { 3, 2, 5, 1, 1, 3, 10, 3, 2, 20 }, new[] { "WORLD1LEVEL1_NB_STAR", "WORLD1LEVEL2_NB_STAR", "WORLD1_NB_STAR", "WORLD2_NB_STAR",
			"WORLD3_NB_STAR", "WORLD4_NB_STAR", "GAME_NB_STAR", "MAX_WORLD", "WORLD1MAX_LEVEL", "WORLD4MAX_LEVEL" }.Select(k => PlayerPrefs.GetInt(k)));
		LevelScreen();
		Assert.NotNull(Play.Drawn("Synchronized"));
		Assert.NotNull(Play.Drawn("status_normal"));
		Assert.NotNull(Play.Drawn("5/60"));
		Assert.Equal(5 + 1, GUI.records.Count(r => r.name == "img_level_star"));	// the cells' stars and the count's

		// Level 3: the star, then both demons out; the win sends the new count.
		Play.Tap("btn_level_3");
		Play.Do("wait 4", "move Angel -12 2", "move Demon 0 -14", "move DemonFixed 0 -14", "wait 4");
		Assert.Equal(1, PlayerPrefs.GetInt("WORLD1LEVEL3_NB_STAR"));
		Assert.Contains("\"world1\":\"3,2,1,0,", Get("/heavenhell/profile?udid=" + udid));
	}

	[Fact]
	public void P3_MergeKeepsTheHigherCountSendsLocalOnesBackAndRefreshesOnlyOnChange()
	{
		string prefs = Play.Start();
		foreach (var pref in new[] { ("WORLD1LEVEL1_NB_STAR", 2), ("WORLD1LEVEL2_NB_STAR", 3), ("WORLD1LEVEL5_NB_STAR", 2), ("WORLD1LEVEL6_NB_STAR", 99), ("WORLD1_NB_STAR", 7),
			("GAME_NB_STAR", 7), ("WORLD1MAX_LEVEL", 6), ("PREF_THX_FOR_PLAYING_REWARD", 1) })
			PlayerPrefs.SetInt(pref.Item1, pref.Item2);
		ZaltevikWrapper.getInstance().launchZaltevikAccount();
		string udid = ZaltevikWrapper.getInstance().getDeviceUDID();
		Send(udid, "1,1,3", "1,2,1", "1,4,99", "1,5,99", "1,6,2", "2,3,2", "4,2,1");

		// Higher count kept from either side, 99 counts as 0 on both, the local higher ones go back to the server.
		Play.Start(prefs);
		Play.Do("wait 3");
		Assert.Equal(new[] { 3, 3, 0, 2, 2, 10, 2, 1, 13, 6, 3, 0, 2, 3 }, new[] { "WORLD1LEVEL1_NB_STAR", "WORLD1LEVEL2_NB_STAR", "WORLD1LEVEL4_NB_STAR",
			"WORLD1LEVEL5_NB_STAR", "WORLD1LEVEL6_NB_STAR", "WORLD1_NB_STAR", "WORLD2_NB_STAR", "WORLD4_NB_STAR", "GAME_NB_STAR", "WORLD1MAX_LEVEL", "WORLD2MAX_LEVEL",
			"WORLD3MAX_LEVEL", "WORLD4MAX_LEVEL", "MAX_WORLD" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Contains("\"world1\":\"3,3,0,99,2,2,0,", Get("/heavenhell/profile?udid=" + udid));
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("Total: 13/360"));
		Assert.NotNull(Play.Drawn("10/60"));

		// Nothing changes now: a count changed behind the screens' back stays unseen.
		Play.Start(prefs);
		Play.Do("wait 0.5");
		PlayerPrefs.SetInt("GAME_NB_STAR", 50);
		Play.Do("wait 2.5");
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Assert.NotNull(Play.Drawn("Total: 13/360"));

		// A change on the server lands after the world list is scrolled: each shown world gets its own count.
		PlayerPrefs.SetInt("WORLD1MAX_LEVEL", 19);
		Play.OpenLevel(prefs, 1, 20, 4);
		Send(udid, "2,1,3");
		Play.Do("move Demon 0 -14", "move DemonFixed 2 -14", "wait 4");
		Play.Tap("btn_popup_next");
		Play.Do("wait 0.6");
		Play.Tap("btn_scroll_next");
		Play.Do("wait 1.5");
		GUIRecord world2 = Play.Drawn("world2");
		Assert.Contains(GUI.records, r => r.name == "5/60" && Math.Abs(r.rect.x - world2.rect.x) < 10);
	}

	[Fact]
	public void P3_NoAccountAnd401ShowNoAccountAndOtherFailuresError()
	{
		string prefs = Play.Start();
		Play.Do("wait 3");
		LevelScreen();
		Assert.NotNull(Play.Drawn("No account"));
		Assert.NotNull(Play.Drawn("status_no_account"));

		ZaltevikWrapper.getInstance().launchZaltevikAccount();
		Play.Start(prefs);
		Play.Do("wait 3");
		LevelScreen();
		Assert.NotNull(Play.Drawn("No account"));

		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
		closed.Stop();
		Play.Start(prefs);
		Play.Do("wait 3");
		LevelScreen();
		Assert.NotNull(Play.Drawn("Connection error"));
		Assert.NotNull(Play.Drawn("status_error"));
	}

	static void LevelScreen()
	{
		Play.Tap("btn_play");
		Play.Do("wait 2");
		Play.Tap("world1");
		Play.Do("wait 1");
	}

	/// <summary>Stores stars on the server as the game does ("world,level,stars" each).</summary>
	static void Send(string udid, params string[] updates)
	{
		foreach (string update in updates)
			Assert.Contains("200", Get("/heavenhell/update/profile?udid=" + udid + "&update=" + update));
	}

	static string Get(string pathAndQuery)
	{
		using (HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }))
			return client.GetStringAsync(sServer + pathAndQuery).Result;
	}

	/// <summary>Runs the built server stand-in (artifacts or in-tree layout) on a free port; gives its URL.</summary>
	static string StartServer()
	{
		string dll = new[] { "../../ProfileServer/debug/ProfileServer.dll", "../../../../stubs/ProfileServer/bin/Debug/net10.0/ProfileServer.dll" }
			.Select(p => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, p))).First(File.Exists);
		Process server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 0") { RedirectStandardOutput = true });
		AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Kill();
		string first = server.StandardOutput.ReadLine();
		Task.Run(() => server.StandardOutput.ReadToEnd());
		return first.Substring(first.IndexOf("http://")).TrimEnd('/');
	}
}
