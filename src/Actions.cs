using UnityEngine;

/// <summary>
/// Ids of the one-off actions that Configuration records as completed.
/// </summary>
public class Actions : MonoBehaviour {
	
	public static string DISTANCE_100M = "distance100m";
}
