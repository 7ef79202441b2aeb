// Stand-in for the Google Play Games plugin's device clients and logger, with just what the
// project's PlayGamesClientFactory names. Outside the editor there is no device here, so the
// native client refuses every call.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.Android {
	public class AndroidClient {
	}
}

namespace GooglePlayGames.Native {
	public class NativeClient : IPlayGamesClient {
		public NativeClient(PlayGamesClientConfiguration config, Android.AndroidClient client) {
		}

		public void Authenticate(Action<bool> callback) {
			callback(false);
		}

		public bool IsAuthenticated() {
			return false;
		}

		public void SignOut() {
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback) {
			callback(false);
		}

		public void SubmitScore(string leaderboardId, long score, Action<bool> callback) {
			callback(false);
		}

		public void ShowAchievementsUI() {
		}

		public void ShowLeaderboardUI(string leaderboardId) {
		}
	}
}

namespace GooglePlayGames.OurUtils {
	public static class Logger {
		public static void d(string message) {
			UnityEngine.Debug.Log(message);
		}
	}
}
