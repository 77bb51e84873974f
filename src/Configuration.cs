using UnityEngine;
using System;

/// <summary>
/// Saved game values, kept in PlayerPrefs; the last screen is kept in memory only.
/// </summary>
public class Configuration
{
	private static string currentScreen = string.Empty;
	
	public static string lastScreen()
	{
		return currentScreen;
	}
	
	public static void lastScreen(string screen)
	{
		currentScreen = screen;
	}
	
	public static bool passedGoal(string id)
	{
		return PlayerPrefs.GetInt("passedGoal_" + id) == 1;
	}
	
	/// <summary>
	/// Seconds since the first start; the first call stores the start time.
	/// </summary>
	public static long timeFromFirstStart()
	{
		long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		if (!PlayerPrefs.HasKey("firstStart"))
		{
			PlayerPrefs.SetString("firstStart", now.ToString());
		}
		return now - long.Parse(PlayerPrefs.GetString("firstStart"));
	}
	
	public static int lastDayPlayed()
	{
		return PlayerPrefs.GetInt("lastDayPlayed");
	}
	
	public static void lastDayPlayed(int day)
	{
		PlayerPrefs.SetInt("lastDayPlayed", day);
	}
	
	/// <summary>
	/// How many letters of the daily word the player has found.
	/// </summary>
	public static void currentLetter(int letter)
	{
		PlayerPrefs.SetInt("currentLetter", letter);
	}
	
	public static int highestScore()
	{
		return PlayerPrefs.GetInt("highestScore");
	}
	
	public static bool tutorialPassed()
	{
		return PlayerPrefs.GetInt("tutorialPassed") == 1;
	}
	
	public static int lightnings()
	{
		return PlayerPrefs.GetInt("lightnings");
	}
	
	public static void lightnings(int amount)
	{
		PlayerPrefs.SetInt("lightnings", amount);
	}
	
	/// <summary>
	/// The level bought of an upgrade, 0 when not bought.
	/// </summary>
	public static int upgrade(string key)
	{
		return PlayerPrefs.GetInt("upgrade_" + key);
	}
	
	public static bool actionCompleted(string id)
	{
		return PlayerPrefs.GetInt("action_" + id) == 1;
	}
	
	public static void actionCompleted(string id, bool completed)
	{
		PlayerPrefs.SetInt("action_" + id, completed ? 1 : 0);
	}
	
	public static int playerLevel()
	{
		return PlayerPrefs.GetInt("playerLevel");
	}
	
	public static void playerLevel(int level)
	{
		PlayerPrefs.SetInt("playerLevel", level);
	}
}
