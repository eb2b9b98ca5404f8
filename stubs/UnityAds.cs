// Stand-in for Unity Ads (UnityEngine.Advertisements): Advertisement, ShowOptions, ShowResult.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// Ready once initialized. A shown video ends in the next frame, as Finished unless a test set resultForTest.
	/// </summary>
	public static class Advertisement
	{
		/// <summary>For tests only: the result the next videos end with (null: Finished).</summary>
		public static ShowResult? resultForTest;

		static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			System.Console.WriteLine("[UnityAds] initialized" + (testMode ? " (test mode)" : ""));
			initialized = true;
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			System.Console.WriteLine("[UnityAds] video shown");
			new GameObject("UnityAdsVideo").AddComponent<Video>().options = options;
		}

		/// <summary>The video playing: its result reaches the callback after the frame it was shown in.</summary>
		class Video : MonoBehaviour
		{
			internal ShowOptions options;

			void Update()
			{
				ShowResult result = resultForTest ?? ShowResult.Finished;
				System.Console.WriteLine("[UnityAds] video ended: " + result);
				Destroy(gameObject);
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			}
		}
	}
}
