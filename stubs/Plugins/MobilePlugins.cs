// Stand-in for the mobile native plug-ins (Android native utility, rate dialog, share): a device
// stand-in that prints dialogs and shared texts on stdout.
using System;
using System.Collections.Generic;

public class AN_PackageCheckResult
{
	public AN_PackageCheckResult(bool psucceeded) { IsSucceeded = psucceeded; }
	public bool IsSucceeded { get; }
}

public class AndroidNativeUtility
{
	/// <summary>
	/// Host setting: the packages installed on the device (none by default).
	/// </summary>
	public static List<string> InstalledPackages = new List<string>();

	public static AndroidNativeUtility Instance { get; } = new AndroidNativeUtility();

	public static event Action<AN_PackageCheckResult> OnPackageCheckResult;

	public void CheckIsPackageInstalled(string ppackageName)
	{
		OnPackageCheckResult?.Invoke(new AN_PackageCheckResult(InstalledPackages.Contains(ppackageName)));
	}
}

public class MobileNativeRateUs
{
	string title, message, yes, later, no, url;

	public MobileNativeRateUs(string ptitle, string pmessage, string pyes, string plater, string pno)
	{
		title = ptitle; message = pmessage; yes = pyes; later = plater; no = pno;
	}

	public void SetAndroidAppUrl(string purl) { url = purl; }

	public void SetAppleId(string pappleId) { url = "https://itunes.apple.com/app/id" + pappleId; }

	public void Start()
	{
		Console.WriteLine("RateUs: " + title + " | " + message + " | " + yes + " / " + later + " / " + no + " | " + url);
	}
}

public static class UM_ShareUtility
{
	public static void ShareMedia(string pcaption, string ptext)
	{
		Console.WriteLine("Share: " + pcaption + " | " + ptext);
	}
}
