// Stand-in for Unity Ads: every placement is ready, and each ad shown is reported as watched to
// the end.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		public static bool IsReady (string placementId) {
			return true;
		}

		public static void Show (string placementId, ShowOptions options) {
			Console.WriteLine ("(ad \"" + placementId + "\" shown to the end)");
			options.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
