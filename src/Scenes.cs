/*
 * Maps ScenesList values to the scene name strings held in the static fields below.
 */
using UnityEngine;

public class Scenes : MonoBehaviour {
	
	// scenes
	public static string THE_FIRST			= "TheFirst";
	public static string GAME				= "GameScene";
	public static string CHOOSE_HERO		= "ChooseHeroScene";
	
	// returns Scene by Type
	public static string getScene(ScenesList type)
	{
		string s = null;
		switch(type)
		{
			case ScenesList.THE_FIRST:
				s = THE_FIRST;
				break;
			case ScenesList.GAME:
				s = GAME;
				break;
			case ScenesList.CHOOSE_HERO:
				s = CHOOSE_HERO;
				break;
		}
		// Any enum value without a matching case returns null.
		return s;
	}
}
