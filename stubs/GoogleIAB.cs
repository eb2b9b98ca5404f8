// Stand-in for the Prime31 Google Play billing plugin (Prime31.GoogleIAB).
namespace Prime31
{
	/// <summary>
	/// Billing that answers every purchase unpaid. Only a test may make it answer paid, by setting
	/// answerPaidForTest to true (and back to false when done); purchaseProduct then raises
	/// purchaseSucceeded(sku), to which shop_script listens.
	/// </summary>
	public static class GoogleIAB
	{
		/// <summary>Raised with the SKU when a purchase is answered paid (only after a test's own call).</summary>
		public static event System.Action<string> purchaseSucceeded;

		/// <summary>For tests only: false by default; while true, purchases are answered paid.</summary>
		public static bool answerPaidForTest;

		public static void init(string publicKey)
		{
			System.Console.WriteLine("[GoogleIAB] billing started");
		}

		public static void queryInventory(string[] skus)
		{
			System.Console.WriteLine("[GoogleIAB] inventory queried: " + string.Join(", ", skus));
		}

		public static void purchaseProduct(string sku)
		{
			if (answerPaidForTest)
			{
				System.Console.WriteLine("[GoogleIAB] purchase paid: " + sku);
				if (purchaseSucceeded != null) purchaseSucceeded(sku);
			}
			else
			{
				System.Console.WriteLine("[GoogleIAB] purchase not paid: " + sku);
			}
		}
	}
}
