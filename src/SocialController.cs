/*
 * Opens the rating dialog, the native share sheet and the game's Facebook and Twitter pages,
 * preferring the social app over the browser. On Android, whether the app is installed is checked
 * asynchronously. The URLs are parked in static fields, and a one-shot handler opens either the
 * app URL or the web URL and then unsubscribes. On iOS both URLs go to NativeBridge. Other
 * platforms, and any call without a package name, open the web URL.
 */
using UnityEngine;

public class SocialController : MonoBehaviour {
	
	private const string APPLE_ID = "YOUR_APPLE_ID";
	private const string STORE_URL_ANDROID = "market://details?id=ch.ixvovex.Talerschwingen";
	
	private const string APP_URL_FACEBOOK_TALERSCHWINGEN = "fb://page/YOUR_FACEBOOK_PAGE_ID";
	private const string APP_URL_TWITTER_TALERSCHWINGEN = "twitter://user?screen_name=ixvovexkaese";
	
	private const string WEB_URL_FACEBOOK_TALERSCHWINGEN = "https://www.facebook.com/ixvovexkaese";
	private const string WEB_URL_TWITTER_TALERSCHWINGEN = "https://twitter.com/ixvovexkase";
	
	private const string PACKAGE_NAME_FACEBOOK = "com.facebook.katana";
	private const string PACKAGE_NAME_TWITTER = "com.twitter.android";
	
	private static SocialController instance;
	public static SocialController Instance
	{
		get
		{
			if (instance == null) instance = (SocialController) FindObjectOfType(typeof(SocialController));
			return instance;
		}
	}
	
	public void RateApp()
	{
		Debug.Log("Called Rate app!");
		// On platforms other than Android and iPhone neither the store URL nor the Apple id is set
		// before Start.
		MobileNativeRateUs menu = new MobileNativeRateUs("Bewerten", "Sie haben den Dreh raus! Jetzt ist ihre Meinung gefragt. Bitte bewerten Sie diese App.", "Bewerten", "Später", "Nicht Bewerten");
		
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				menu.SetAndroidAppUrl(STORE_URL_ANDROID);
				break;
			case RuntimePlatform.IPhonePlayer:
				menu.SetAppleId(APPLE_ID);
				break;
		}
		
		menu.Start();
	}
	
	public void NativeShare(string shareText)
	{
		UM_ShareUtility.ShareMedia("Talerschwingen", shareText);
	}

	/// <summary>
	/// Note the argument order: this method takes the app URL first, but OpenURL takes the web URL
	/// first. On Android and iPhone an empty packageName still ends in OpenURL's web-URL branch.
	/// </summary>
	public void OpenAppUrl(string appURL, string webURL, string packageName)
	{	
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				OpenURL(webURL, appURL, packageName);
				break;
			case RuntimePlatform.IPhonePlayer:
				OpenURL(webURL, appURL, packageName);
				break;
			default:
				OpenURL(webURL);
				break;
		}
	}
	public void OpenAppUrl(string appURL, string webURL)
	{
		// With no package name, the web URL is opened on every platform.
		OpenAppUrl(appURL, webURL, string.Empty);
	}
	public void OpenFacebookTalerschwingen()
	{
		OpenAppUrl(APP_URL_FACEBOOK_TALERSCHWINGEN, WEB_URL_FACEBOOK_TALERSCHWINGEN, PACKAGE_NAME_FACEBOOK);
	}
	public void OpenTwitterTalerschwingen()
	{
		OpenAppUrl(APP_URL_TWITTER_TALERSCHWINGEN, WEB_URL_TWITTER_TALERSCHWINGEN, PACKAGE_NAME_TWITTER);
	}
	
    public static void OpenURL(string webURL, string appURL, string packageName)
    {
        if (string.IsNullOrEmpty(packageName))
        {
            Application.OpenURL(webURL);
        }
        else
        {
			switch(Application.platform)
			{
				case RuntimePlatform.Android:
				
					// The pending URLs live in shared static fields, so the result handler opens
					// whichever pair was stored last.
					_webURL = webURL;
					_appURL = appURL;
					// Subscribed before the check starts, so the result is handled whenever it is
					// raised.
					AndroidNativeUtility.OnPackageCheckResult += OnPackageCheckResult;
					AndroidNativeUtility.Instance.CheckIsPackageInstalled(packageName);
					
					break;
				
				case RuntimePlatform.IPhonePlayer:
                    NativeBridge.OpenAppUrl(webURL, appURL);
					break;
				default:
					Application.OpenURL(webURL);
					break;
			}
        }
    }
    public static void OpenURL(string webURL, string appURL)
    {
       // An empty package name means this overload always opens the web URL.
       OpenURL(webURL, appURL, string.Empty);
    }
	
    public static void OpenURL(string webURL)
    {
		Application.OpenURL(webURL);
    }
	
    private static string _webURL = string.Empty;
	
    private static string _appURL = string.Empty;
		
    private static void OnPackageCheckResult(AN_PackageCheckResult res)
    {
        // A successful check opens the app URL, and any other result opens the web URL.
        if (res.IsSucceeded)
        {
            Application.OpenURL(_appURL);
        }
        else
        {
            Application.OpenURL(_webURL);
        }
        // Unsubscribing after the first result keeps later checks from triggering this handler
        // again.
        AndroidNativeUtility.OnPackageCheckResult -= OnPackageCheckResult;
    }
}
