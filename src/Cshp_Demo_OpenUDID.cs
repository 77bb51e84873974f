/*
 * Shows the device's OpenUDID in a GUIText label at start, and draws two buttons that set or clear
 * the opt-out flag and then show the value read afterwards.
 */
using UnityEngine;

public class Cshp_Demo_OpenUDID : MonoBehaviour
{
	Rect area = new Rect(10, 30, Screen.width, 50);

	// Use this for initialization
	void Start () 
	{
		// The inherited guiText shortcut used below finds the GUIText component added here.
		gameObject.AddComponent("GUIText");
		guiText.text = "My iOS Device's Open UDID:   " + OpenUDID.GetUDID();
	}

	void OnGUI()
	{
		GUILayout.BeginArea(area);
		if(GUILayout.Button("Set Opt Out, then Get Value"))
		{
			OpenUDID.setOptOut(true);
			guiText.text = "My iOS Device's Open UDID after opting out:   " + OpenUDID.value();
		}
		if(GUILayout.Button("Set Dont Opt Out, then Get Value"))
		{
			OpenUDID.setOptOut(false);
			guiText.text = "My iOS Device's Open UDID after opting in:   " + OpenUDID.value();
		}
		GUILayout.EndArea();
	}
}
