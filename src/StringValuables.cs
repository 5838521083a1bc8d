/*
 * Shared static strings: lookup keys for settings and ad options, ad network names, the game name
 * and player-facing messages, plus a static instance field for the component.
 */
using UnityEngine;

public class StringValuables : MonoBehaviour
{
    // STATIC VALUABLES //
	public static StringValuables instance;

	/// <summary>
	/// Code using these fields gets the string values, not the field names; backNumber, for
	/// example, holds "return_number" and minLevelShowRate holds "rating_level".
	/// </summary>
	public static string item_rate = "item_rate";
	public static string display_ad_level = "display_ad_level";
	public static string backNumber = "return_number";
	public static string replayNumber = "replay_number";
	public static string minLevelShowRate = "rating_level";
	public static string minLevelShowAds = "level_show_fullscreen";
	public static string showing_fullscreen_each_level = "showing_fullscreen_each_level";
	public static string level_not_show_fullscreen = "level_not_show_fullscreen";
	public static string video_network = "video_network";
	public static string reborn_time = "reborn_time";


	/// <summary>
	/// Plain static fields, not constants, so any code can reassign them at runtime.
	/// </summary>
	public static string admob = "google";
	public static string unity = "unity";
	public static string facebook = "facebook";

	/// <summary>
	/// This value is capitalised, unlike the other network names, which matters for exact string
	/// comparisons.
	/// </summary>
	public static string both = "Both";
	public static string AdNework = "ad_network";

	public static string password = "YOUR_PASSWORD";

	public static string gamename = "Bird mania match 3";
	public static string fulllivesMessage = "Full live";

	public static string noMoreMove_stepLimit = "No more move , get 5 move";
	public static string noMoreMove_timeBomb = "add 5 times";
}
