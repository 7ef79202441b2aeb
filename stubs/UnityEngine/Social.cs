// Stand-in for Unity's Social API: it passes each call on to the active platform. Until a platform
// such as Play Games is activated, the local one has no user and nothing signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }

		void ReportProgress(string achievementID, double progress, Action<bool> callback);

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowAchievementsUI();
	}
}

namespace UnityEngine {
	public static class Social {
		private class Local : ISocialPlatform, ILocalUser {
			public ILocalUser localUser {
				get { return this; }
			}

			public bool authenticated {
				get { return false; }
			}

			public void Authenticate(Action<bool> callback) {
				callback(false);
			}

			public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
				callback(false);
			}

			public void ReportScore(long score, string board, Action<bool> callback) {
				callback(false);
			}

			public void ShowAchievementsUI() {
			}
		}

		internal static readonly ISocialPlatform local = new Local();
		public static ISocialPlatform Active = local;

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI() {
			Active.ShowAchievementsUI();
		}
	}
}
