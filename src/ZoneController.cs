using UnityEngine;

/// <summary>
/// Which zones are unlocked, saved in PlayerPrefs.
/// </summary>
public class ZoneController : MonoBehaviour
{
	public static ZoneController instance;
	
	/// <summary>
	/// The player level at which the cave opens.
	/// </summary>
	public const int LVL_UNLOCK_CAVE = 1;
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the ZoneController script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	public void unlockZone(ZONE_TYPE zone)
	{
		PlayerPrefs.SetInt("zoneUnlocked_" + zone, 1);
	}
	
	public bool isZoneUnlocked(ZONE_TYPE zone)
	{
		return PlayerPrefs.GetInt("zoneUnlocked_" + zone) == 1;
	}
}
