using UnityEngine;

/// <summary>
/// Whether the magnet power-up is running; the gameplay sets it.
/// </summary>
public class MagnetContoller : MonoBehaviour
{
	public static MagnetContoller instance;
	
	[HideInInspector]
	public bool hasMagnet;
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the MagnetContoller script in a scene is allowed");
		} else {
			instance = this;
		}
	}
}
