using UnityEngine;

/// <summary>
/// The run's figures that the HUD and the summary read; the gameplay that fills them is elsewhere.
/// </summary>
public class LevelController : MonoBehaviour
{
	public static event System.Action turboEvent;
	
	public GameHud gameHud;
	public GameObject loadingScreen;
	
	public float distancePassed;
	public int cherries;
	public int redCherries;
	public int greenCherries;
	public int magnets;
	public int melons;
	public int usedMelons;
	public int usedFlashes;
	public float maxDistanceNoCherries;
	public int maxCombos;
	public int saveMeUsed;
	public int treasureBoxes;
	
	[HideInInspector]
	public int multiplier;
	
	[HideInInspector]
	public bool paused;
	
	void Start()
	{
		multiplier = LevelUtils.multiplier();
	}
	
	public void pause(bool status)
	{
		paused = status;
	}
	
	/// <summary>
	/// Uses one lightning from the stock and starts the HUD's turbo recharge.
	/// </summary>
	public void gotLightning()
	{
		Configuration.lightnings(Configuration.lightnings() - 1);
		usedFlashes++;
		gameHud.fillTurbo();
	}
}
