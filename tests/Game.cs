/*
 * Shared helpers for the scene tests. Home resets the host, registers the scenes and loads scene
 * 0. Start goes on through the skill chooser into play. The Home and Play tests each begin with
 * one of these two. Until and Output advance frames and capture console text, and Draw feeds a
 * named stroke as input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using StandIn;
using UnityEngine;

/// <summary>Builds the scenes as the start does and plays through them.</summary>
public static class Game {

	public static void Home(Action beforeLoad = null) {
		Host.Reset(7);
		Scenes.Register();
		// The hook runs after registration but before the load, so prefs, time scale or platform
		// flags it sets are in place when the scene starts.
		if (beforeLoad != null) beforeLoad();
		Host.Load(0);
	}

	public static void Call(string name, string method, object value = null) { Program.Call(name, method, value); }

	/// <summary>From Home, with the tutorial done: Start, then the skills picked and, at three, the game started.</summary>
	public static GameControl Start(params int[] skills) {
		Home(() => PlayerPrefs.SetInt("firstTimePlay", 1));
		Call("HomeControl", "clickStartGame");
		foreach (int s in skills) Call("Skill" + s, "pickMe");
		// With fewer than three skills the game isn't started, leaving the chooser open for more
		// picks.
		if (skills.Length == 3) Call("GameControl", "StartTheGame");
		return Get<GameControl>("GameControl");
	}

	public static T Get<T>(string name) { return Host.Find(name).GetComponent<T>(); }
	public static ZSpawn Spawn { get { return Get<ZSpawn>("ZSpawn"); } }
	public static List<ZControl> Zombies { get { return Spawn.currentZombie.Select(z => z.GetComponent<ZControl>()).ToList(); } }
	public static List<ZControl> Killable { get { return Zombies.Where(z => z.iCanDie).ToList(); } }
	public static List<string> Unlocked { get { return PlayGamesPlatform.Instance.unlocked; } }
	public static bool Ready(SkillLoader loader) { return loader.backFill.gameObject.GetComponent<UnityEngine.UI.Image>().color.a >= 1f; }

	public static bool Until(Func<bool> done, float seconds) {
		// The condition is checked before each frame, so one already true costs no time. The last
		// call also counts a condition met on the final frame.
		for (float t = 0f; t < seconds && !done(); t += Host.FrameLength) Host.Frame();
		return done();
	}

	public static string Output(Action act) {
		StringWriter w = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(w);
		// Restoring in finally keeps a failing action from leaving console output redirected.
		try { act(); } finally { Console.SetOut(old); }
		return w.ToString();
	}

	public static void Draw(string sign) { Host.Draw(GestureTests.Points(GestureTests.Strokes[sign])); }
}
