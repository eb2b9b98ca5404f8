// Stand-in for the IGAWorks plugin (IgaworksUnityPluginAOS: Common, LiveOps, Adpopcorn offerwall, Adbrix).
public static class IgaworksUnityPluginAOS
{
	/// <summary>
	/// Each call below only writes a line to standard output; unlike the IGAWorks plugin, nothing
	/// is started, tracked or sent.
	/// </summary>
	public static void InitPlugin()
	{
		System.Console.WriteLine("[IGAWorks] plugin started");
	}

	public static class Common
	{
		public static void startApplication()
		{
			System.Console.WriteLine("[IGAWorks] application started");
		}

		public static void startSession()
		{
			System.Console.WriteLine("[IGAWorks] session started");
		}

		public static void endSession()
		{
			System.Console.WriteLine("[IGAWorks] session ended");
		}

		public static void setUserId(string userId)
		{
			System.Console.WriteLine("[IGAWorks] user id set: " + userId);
		}
	}

	public static class LiveOps
	{
		public static void initialize()
		{
			System.Console.WriteLine("[IGAWorks] LiveOps started");
		}

		public static void resume()
		{
			System.Console.WriteLine("[IGAWorks] LiveOps resumed");
		}
	}

	public static class Adpopcorn
	{
		public static void openOfferwall()
		{
			System.Console.WriteLine("[IGAWorks] offerwall opened");
		}
	}

	public static class Adbrix
	{
		public static void buy(string productName)
		{
			System.Console.WriteLine("[IGAWorks] Adbrix buy: " + productName);
		}

		public static void firstTimeExperience(string activity)
		{
			System.Console.WriteLine("[IGAWorks] Adbrix first time: " + activity);
		}
	}
}
