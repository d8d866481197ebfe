// Stand-in for the Unity Ads service: it shows nothing and answers at once, ready and Finished,
// unless a test's own call sets another answer.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool ready = true;
		static ShowResult answer = ShowResult.Finished;

		// Not Unity API: for tests only.
		public static void SetTestAnswer (bool isReady, ShowResult result) {
			ready = isReady;
			answer = result;
		}

		public static bool IsReady (string placementId) {
			return ready;
		}

		public static void Show (string placementId, ShowOptions showOptions) {
			Debug.Log ("Advertisement shown: " + placementId);
			showOptions?.resultCallback?.Invoke (answer);
		}
	}
}
