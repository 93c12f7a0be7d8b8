// Plain sign-in stand-in for the play-games service, not a client of it: sign-in and reports
// succeed unless the setting failCalls says how many of the next calls fail. It keeps each
// board's best score and the unlocked achievements, and its Show...UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi { }
namespace GooglePlayGames.BasicApi.SavedGame { }

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance { get; internal set; } = new PlayGamesPlatform();
		/// <summary>Setting: how many of the next sign-ins and reports fail.</summary>
		public static int failCalls;

		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public readonly List<string> unlocked = new List<string>();
		bool signedIn;

		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }

		bool Fails(string call) {
			if (failCalls <= 0) return false;
			failCalls--;
			Debug.Log("Play Games: " + call + " failed");
			return true;
		}

		public void Authenticate(Action<bool> callback) {
			signedIn = !Fails("sign-in");
			callback(signedIn);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!signedIn || Fails("score report")) { callback(false); return; }
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			Debug.Log("Play Games: score " + score + " posted to " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			if (!signedIn || Fails("achievement report")) { callback(false); return; }
			if (progress >= 100.0 && !unlocked.Contains(achievementID)) {
				unlocked.Add(achievementID);
				Debug.Log("Play Games: achievement unlocked " + achievementID);
			}
			callback(true);
		}

		public void ShowLeaderboardUI() {
			foreach (string board in bestScores.Keys) ShowLeaderboardUI(board);
		}

		public void ShowLeaderboardUI(string board) {
			long best;
			bestScores.TryGetValue(board, out best);
			Debug.Log("Play Games: leaderboard " + board + ", best " + best);
		}

		public void ShowAchievementsUI() {
			Debug.Log("Play Games: achievements unlocked: " + string.Join(", ", unlocked));
		}
	}
}
