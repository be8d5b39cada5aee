/*
 * Exposes a static method taking an app URL and a web URL; its body performs no action.
 */
using UnityEngine;

public class NativeBridge : MonoBehaviour
{
	public static void OpenAppUrl(string appUrl, string webUrl)
	{
	}
}
