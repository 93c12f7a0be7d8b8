/*
 * Checks the recognizer on its own. Each digit stroke must come back with its own name under both
 * comparison modes, while a tap, a single point or an unknown library must give an empty name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The strokes here are also what Game.Draw feeds the Play scene, so editing one changes those
/// tests too.
/// </summary>
public class GestureTests {

	/// <summary>Digits as a player draws them, in screen pixels (y up), off the templates' size and place, a little wobbly.</summary>
	public static readonly Dictionary<string, string> Strokes = new Dictionary<string, string> {
		{ "v", "300,700 318,652 331,610 347,563 362,521 380,472 397,522 411,566 428,611 441,655 458,702" },
		{ "two", "305,650 318,682 345,701 381,703 410,688 422,660 414,628 388,596 356,565 322,532 296,501 335,502 372,499 411,503" },
		{ "three", "310,690 350,706 390,694 406,670 395,642 360,622 402,602 416,570 399,536 361,521 316,534" },
		{ "five", "410,700 372,702 331,699 326,660 322,622 360,630 398,612 414,578 402,540 366,522 322,530" },
		{ "six", "400,705 370,690 345,660 330,620 327,580 340,545 368,528 398,540 410,570 395,600 365,607 338,590" },
		{ "seven", "300,700 340,702 381,699 420,701 402,662 383,622 366,580 349,540 333,500" },
		{ "nine", "410,660 400,690 372,703 343,690 333,660 345,632 372,622 400,636 410,660 409,610 407,560 405,505" },
	};

	/// <summary>
	/// Each x,y pair becomes one point, so "v" gives 11 points.
	/// </summary>
	public static List<Vector2> Points(string stroke) { return Program.Points(stroke.Split(' ')); }

	[Fact]
	public void EachDigitIsRecognizedWithBothComparisonsAndATapIsNot() {
		GestureLibrary library = new GestureLibrary("numbers");
		foreach (KeyValuePair<string, string> digit in Strokes) {
			// Here y is negated before recognition, while Game.Draw passes the same points
			// unflipped to Host.Draw.
			List<Vector2> flipped = Points(digit.Value).Select(p => new Vector2(p.x, -p.y)).ToList();
			Assert.Equal(digit.Key, new Gesture(flipped, string.Empty).Recognize(library, true).Name);
			Assert.Equal(digit.Key, new Gesture(flipped, string.Empty).Recognize(library, false).Name);
		}
		// Two equal points have no length, so this and the one-point list test degenerate input,
		// not a small shape.
		List<Vector2> tap = new List<Vector2> { new Vector2(50f, -50f), new Vector2(50f, -50f) };
		Assert.Equal(string.Empty, new Gesture(tap, string.Empty).Recognize(library, true).Name);
		Assert.Equal(string.Empty, new Gesture(tap.Take(1).ToList(), string.Empty).Recognize(library, false).Name);
		// An unknown library name must give an empty name rather than a match.
		Assert.Equal(string.Empty, new Gesture(Points(Strokes["v"]), string.Empty).Recognize(new GestureLibrary("missing"), true).Name);
	}
}
