// Stand-ins for the Unity Ads and Unity Analytics services (UnityEngine.Advertisements,
// UnityEngine.Analytics). No ad network is reached: an ad "plays" by printing, is ready and
// finishes, unless a test's own call says otherwise. Analytics events are printed with their data.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		/// <summary>Only tests change these.</summary>
		internal static bool ready = true;
		internal static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) {
			return ready;
		}

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("(ad " + placementId + " plays: " + result + ")");
			options.resultCallback?.Invoke(result);
		}
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("(analytics " + customEventName + ": " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + ")");
		}
	}
}
