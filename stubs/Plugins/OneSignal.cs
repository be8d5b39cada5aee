// Stand-in for the OneSignal plug-in: the log level and notification delegate the platform interface names.
using System.Collections.Generic;

public class OneSignal
{
	public enum LOG_LEVEL { }

	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
}
