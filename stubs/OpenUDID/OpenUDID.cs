// Stand-in for the OpenUDID plug-in (own code, written from its callers in src/): one generated id
// per device, kept in PlayerPrefs; while opted out the value is all zeros.
using System;
using UnityEngine;

public static class OpenUDID
{
	private const string ID_KEY = "OpenUDID";
	private const string OPT_OUT_KEY = "OpenUDID_optOut";

	public static string GetUDID()
	{
		return value();
	}

	public static string value()
	{
		if (PlayerPrefs.GetInt(OPT_OUT_KEY) == 1)
			return new string('0', 40);
		if (!PlayerPrefs.HasKey(ID_KEY))
			PlayerPrefs.SetString(ID_KEY, (Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N")).Substring(0, 40));
		return PlayerPrefs.GetString(ID_KEY);
	}

	public static void setOptOut(bool optOut)
	{
		PlayerPrefs.SetInt(OPT_OUT_KEY, optOut ? 1 : 0);
	}
}
