// Stand-in for UnityEngine.Advertisements (Unity Ads): ready once initialised, and a shown ad finishes at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId) { isInitialized = true; }

		public static bool IsReady(string placementId) => isInitialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			var cb = showOptions == null ? null : showOptions.resultCallback;
			if (cb != null) cb(isInitialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
