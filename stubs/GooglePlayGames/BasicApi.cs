// Stand-in for the Google Play Games plugin's client types (a sign-in service, not rebuilt).
// DummyClient is the stand-in player: it signs in unless a test's own call makes sign-in fail,
// keeps the achievements and scores reported, and prints them when their screen is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame {
}

namespace GooglePlayGames.BasicApi {
	public class PlayGamesClientConfiguration {
	}

	public interface IPlayGamesClient {
		void Authenticate(Action<bool> callback);

		bool IsAuthenticated();

		void SignOut();

		void ReportProgress(string achievementId, double progress, Action<bool> callback);

		void SubmitScore(string leaderboardId, long score, Action<bool> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI(string leaderboardId);
	}

	public class DummyClient : IPlayGamesClient {
		/// <summary>Only tests set this.</summary>
		internal static bool signInFails;
		private bool signedIn;
		private readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		private readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public void Authenticate(Action<bool> callback) {
			signedIn = !signInFails;
			Debug.Log(signedIn ? "(Play Games: signed in)" : "(Play Games: sign-in failed)");
			callback(signedIn);
		}

		public bool IsAuthenticated() {
			return signedIn;
		}

		public void SignOut() {
			signedIn = false;
			Debug.Log("(Play Games: signed out)");
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback) {
			if (signedIn) {
				achievements[achievementId] = progress;
				Debug.Log("(Play Games: achievement " + achievementId + " " + progress + "%)");
			}
			callback(signedIn);
		}

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback) {
			if (signedIn) {
				scores[leaderboardId] = Math.Max(score, scores.GetValueOrDefault(leaderboardId));
				Debug.Log("(Play Games: score " + score + " sent to " + leaderboardId + ")");
			}
			callback(signedIn);
		}

		public void ShowAchievementsUI() {
			Debug.Log("(Play Games achievements: " + string.Join(", ", achievements.Keys) + ")");
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Debug.Log("(Play Games leaderboard " + leaderboardId + ": best " + scores.GetValueOrDefault(leaderboardId) + ")");
		}
	}
}
