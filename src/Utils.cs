using UnityEngine;

public class Utils
{
	/// <summary>
	/// The Camera on the active object of that name.
	/// </summary>
	public static Camera getCamera(string name)
	{
		return GameObject.Find(name).GetComponent<Camera>();
	}
	
	public static string intToString(int number)
	{
		return number.ToString();
	}
}
