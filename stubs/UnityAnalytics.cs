// Stand-in for Unity Analytics (UnityEngine.Cloud.Analytics.UnityAnalytics).
namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void StartSDK(string projectId)
		{
			System.Console.WriteLine("[UnityAnalytics] started");
		}

		public static void Transaction(string productId, decimal amount, string currency)
		{
			// Only prints; Unity Analytics sends the transaction to its service.
			System.Console.WriteLine("[UnityAnalytics] transaction " + productId + " " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency);
		}
	}
}
