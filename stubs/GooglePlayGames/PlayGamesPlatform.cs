// Stand-in for the Google Play Games plugin's platform (a sign-in service, not rebuilt): it becomes
// Unity's active social platform and passes every call on to the client that the project's own
// PlayGamesClientFactory creates.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		private static PlayGamesPlatform instance;
		private readonly IPlayGamesClient client = PlayGamesClientFactory.GetPlatformPlayGamesClient(new PlayGamesClientConfiguration());

		public static PlayGamesPlatform Instance {
			get { return instance ?? (instance = new PlayGamesPlatform()); }
		}

		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate() {
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public bool authenticated {
			get { return client.IsAuthenticated(); }
		}

		public void Authenticate(Action<bool> callback) {
			client.Authenticate(callback);
		}

		public void SignOut() {
			client.SignOut();
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			client.ReportProgress(achievementID, progress, callback);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			client.SubmitScore(board, score, callback);
		}

		public void ShowAchievementsUI() {
			client.ShowAchievementsUI();
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			client.ShowLeaderboardUI(leaderboardId);
		}
	}
}
