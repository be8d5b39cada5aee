/*
 * Keeps preference key strings in one place so callers share identical spellings. The fields are
 * static but mutable, not const.
 */
using UnityEngine;

public class PlayerPrefsKeys : MonoBehaviour
{
	public static string PlayerName					= "player_name";
	public static string SendPlayerName				= "send_player_name";
	public static string PlatformType				= "platform_type";
	public static string ScreenType					= "screen_type";
	public static string RateApp					= "rate_app";
	public static string RateAppReminderCount		= "rate_app_reminder_count";
	public static string FacebookUsername			= "facebook_username";
}
