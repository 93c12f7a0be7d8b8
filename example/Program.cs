// The start: loads level 0 and plays the game from commands read one a line (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main() {
		// The scenes must be registered before Host.Load, which runs the builder at that index in
		// registration order; level 0 is Home.
		Scenes.Register();
		Host.Load(0);
		string line;
		// Reading stops at the end of input or once a script has called Application.Quit, which
		// also cuts a running wait short.
		while (!Host.Quit && (line = Console.ReadLine()) != null) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			// Each command is matched by its first word and word count, and anything else prints
			// the usage line, such as "wait" with no seconds. For "call", a fourth word must parse
			// as an int, and without one the method receives null.
			if (w[0] == "wait" && w.Length == 2) Host.Wait(Number(w[1]));
			else if (w[0] == "call" && w.Length >= 3) Call(w[1], w[2], w.Length > 3 ? int.Parse(w[3]) : (object)null);
			else if (w[0] == "key" && w.Length == 2 && w[1] == "escape") Host.PressKey(KeyCode.Escape);
			else if (w[0] == "draw" && w.Length > 1) Host.Draw(Points(w.Skip(1)));
			else if (w[0] == "show") Show();
			else Console.WriteLine("commands: wait SECONDS | call OBJECT METHOD [INT] | key escape | draw X,Y X,Y ... | show");
		}
	}

	/// <summary>
	/// The invariant culture parses "0.5" the same way on any machine locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A stroke's points from "X,Y" pairs.</summary>
	public static List<Vector2> Points(IEnumerable<string> pairs) {
		// Each pair must contain a comma, or p[1] is out of range; "120,-40" gives (120, -40).
		return pairs.Select(p => p.Split(',')).Select(p => new Vector2(Number(p[0]), Number(p[1]))).ToList();
	}

	public static void Call(string name, string method, object value = null) {
		GameObject g = Host.Find(name);
		if (g == null) Console.WriteLine("no active object " + name);
		else g.SendMessage(method, value);
		// A frame runs even when no active object has that name, so every call advances time by
		// one frame.
		Host.Frame();
	}

	/// <summary>The loaded scene and what the screen shows.</summary>
	public static void Show() {
		Console.WriteLine("scene " + Host.Scene);
		List<GameObject> shown = Host.Objects.ToList();
		Console.WriteLine("objects: " + string.Join(", ", shown.GroupBy(g => g.name)
			.Select(n => n.Count() > 1 ? n.Key + " x" + n.Count() : n.Key)));
		foreach (GameObject g in shown) {
			Text text = g.GetComponent<Text>();
			if (text != null && text.text.Length > 0) Console.WriteLine(g.name + ": " + text.text.Replace("\n", " / "));
			// A heart whose image alpha is below 1 reads as lost.
			if (g.name.StartsWith("Heart")) Console.WriteLine(g.name + (g.GetComponent<Image>().color.a < 1f ? ": lost" : ": full"));
			SkillLoader sl = g.GetComponent<SkillLoader>();
			if (sl != null) {
				// Charge is the fill's height out of 130, printed as a whole number. "ready"
				// appears once the fill's image is fully opaque.
				Console.WriteLine(string.Format("{0}: {1} charge {2:0}/130{3}", g.name, sl.sIcon.sprite == null ? "-" : sl.sIcon.sprite.name,
					sl.backFill.sizeDelta.y, sl.backFill.gameObject.GetComponent<Image>().color.a >= 1f ? " ready" : ""));
			}
			if (g.name.StartsWith("Timer")) {
				Console.WriteLine(string.Format("{0}: {1} {2:0}/360", g.name, g.GetComponent<Image>().sprite.name, g.GetComponent<RectTransform>().sizeDelta.x));
			}
			ZControl z = g.GetComponent<ZControl>();
			if (z != null) Console.WriteLine(string.Format("zombie at {0} {1} sign {2}", g.transform.position, z.zState, z.gShow.sprite.name));
		}
	}
}
