/*
 * Looks up texts by key in one Hashtable, which serves every language, and fills numbered
 * placeholders with string.Format. The system language comes straight from Application.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Texts by key. Only the English table exists, so every language reads it; {0}, {1}... are filled
/// from the arguments.
/// </summary>
public class Localizer
{
	public static Hashtable ENGLISH = new Hashtable() {
		{"endGame_score",				"Score"},
		{"endGame_distance",			"Distance"},
		{"endGame_cherries",			"Cherries"},
		{"endGame_multiplier",			"Multiplier"},
		{"endGame_meters",				"{0} m"},
		{"goals_goals",					"Goals"},
		{"loginPopup_title",			"Unlock the cave"},
		{"unlockModule_description",	"Reach level {0} to unlock the cave"},
		{"unlockModule_titlePlay",		"Play to reach level {0}"},
		{"unlockModule_titleUnlocked",	"Cave unlocked!"},
		{"upgradesPopup_upgrades",		"Upgrades"},
		{"popup_yes",					"Yes"},
		{"popup_no",					"No"},
		{"popup_close",					"Close"},
		{"freePopup_title",				"Free cherries"},
		{"freePopup_tapjoyDesc",		"Try an offer and get free cherries"},
		{"buyFruits_bonus",				"+{0} bonus"},
		{"buyFruits_cherries",			"{0} cherries"},
		{"buyFruits_melons",			"{0} melons"},
		{"buyFruits_pack",				"{0} cherries, {1} melons, {2} turbos"},
		{"pausePopup_figures",			"Distance: {0} m\nCherries: {1}\nRed cherries: {2}\nGreen cherries: {3}\nMagnets: {4}\nMelons used: {5}\nTurbos used: {6}\nLongest without cherries: {7} m\nBest combo: {8}"},
		{"pausePopup_resume",			"Resume"},
		{"statisticsPopup_statistics",	"Best score: {0}\nLevel: {1}"},
		{"storePopup_title",			"Store"},
		{"chooseBugPopup_play",			"Play"},
		{"dailyChallenge_bonus",		"+{0}"}
	};
	
	public static string getString(string key)
	{
		// An unknown key gives null.
		return (string)ENGLISH[key];
	}
	
	public static string getString(string key, string[] args)
	{
		// The arguments must cover every placeholder: pausePopup_figures needs nine, and fewer
		// makes string.Format throw; an unknown key passes a null format, which also throws.
		return string.Format(getString(key), args);
	}
	
	public static SystemLanguage GetApplicationSystemLanguage()
	{
		return Application.systemLanguage;
	}
}
