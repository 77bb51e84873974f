using UnityEngine;

/// <summary>
/// Gives a tilt direction each frame: arrow-key axes in the editor or web player, otherwise
/// accelerometer x and y through a low-pass filter.
/// </summary>
public class TiltUtils : MonoBehaviour
{
	// Instantiate this component globally so that other scipts can access it
	public static TiltUtils instance;
	
	private Vector3	dir;
	
	public float sensitivity = 0.1f;
	private Vector3 lowPassValue = Vector3.zero;
	
	private void Awake()
	{
		// Sets up the instance for the whole script
		if (instance)
		{
			print("Only one instance of the TiltUtils script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	private void Start()
	{
		// Starts the filter from the current reading so the first frames do not ease in from zero.
		lowPassValue = Input.acceleration;
	}
	
	private void Update()
	{
		dir = Vector3.zero;
		
		if (Application.isEditor || Application.isWebPlayer)
		{
			dir.x = Input.GetAxis("Horizontal");
			dir.y = Input.GetAxis("Vertical");
			
		} else {
			
			// One filter step a frame gives both axes.
			Vector3 filtered = LowPassFilterAccelerometer();
			dir.x = filtered.x;
			dir.y = filtered.y;
		}
	}
	
	/**
	 * @params 
	 *  normalized	will guarantee the vector length is not greater than 1.
	 */
	public static Vector3 tiltDirection()
	{
		return tiltDirection(true);
	}
	
	/// <summary>
	/// Only vectors longer than 1 are scaled down; shorter ones are returned as they are. Needs an
	/// instance in the scene.
	/// </summary>
	public static Vector3 tiltDirection(bool normalized)
	{
		if(normalized && instance.dir.sqrMagnitude > 1)
		{
			return instance.dir.normalized;
		}
		return  instance.dir; 
	}
	
	Vector3 LowPassFilterAccelerometer()
	{
		// Each step moves a share of sensitivity toward the new reading: at 0.1, going from 0 to 1
		// gives 0.1, then 0.19.
		lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, sensitivity);
		return lowPassValue;
	}
}
