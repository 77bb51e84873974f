using UnityEngine;

/// <summary>
/// Whether the lightning power-up is running, and the turbo recharge times: FILL_TURBO_TIME
/// seconds, less UPDATE_TURBO_RECHARGE_TIME for each level of the recharge upgrade.
/// </summary>
public class LightningController : MonoBehaviour
{
	public static LightningController instance;
	
	public const float FILL_TURBO_TIME = 10f;
	public const float UPDATE_TURBO_RECHARGE_TIME = 1f;
	
	[HideInInspector]
	public bool hasLightning;
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the LightningController script in a scene is allowed");
		} else {
			instance = this;
		}
	}
}
