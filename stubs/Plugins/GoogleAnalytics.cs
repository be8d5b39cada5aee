// Stand-in for the GoogleAnalytics plug-in: each hit is printed to stderr instead of being sent.
using System;

public static class GoogleAnalytics
{
	public static GoogleAnalyticsClient Client { get; } = new GoogleAnalyticsClient();

	public static void StartTracking()
	{
		Console.Error.WriteLine("GoogleAnalytics: tracking started");
	}
}

public class GoogleAnalyticsClient
{
	public void SendEventHit(string pcategory, string paction, string plabel, int pvalue, bool pnonInteraction = false)
	{
		Console.Error.WriteLine("GoogleAnalytics: event " + pcategory + " | " + paction + " | " + plabel + " | " + pvalue + (pnonInteraction ? " | non-interaction" : ""));
	}
}
