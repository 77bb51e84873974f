/*
 * Builds the end-of-run summary screen. It localizes the labels, computes the score from the level
 * controller's distance and cherries, reports three leaderboard values, and registers the buttons
 * with the HUD camera. If the cave zone is still locked, it opens the login popup first and defers
 * the level-up check and goal setup to onLoginClosed. Otherwise it runs them at once, so each path
 * runs them once. The statistics and store popups pause the coin animation, and their close
 * callbacks restore it along with the last-screen marker that Update uses for Escape. OnDestroy
 * removes every button that Start registered and rebuilds the current goals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Prime31;

public class EndGamePopup : MonoBehaviour
{
	/// <summary>
	/// Relative name given to CaptureScreenshot; sendShare looks for the file under
	/// persistentDataPath.
	/// </summary>
	public string screenshotFilename = "endgameshareshot.png";

	/// <summary>
	/// This callback and its target are not used here; onNextPressed forwards them to the upgrades
	/// popup.
	/// </summary>
	public string tryAgainCallback;
	public GameObject tryAgainCallbackTarget;

	/// <summary>
	/// Start reads distance, cherries and other run stats from this controller, so it must be
	/// assigned before Start runs.
	/// </summary>
	[HideInInspector] public LevelController levelController;
	public SummaryGoals summaryGoals;
	public GameObject homeButton;

	public CCText scoreText;
	public CCText distanceText;
	public CCText cherriesText;
	public CCText multiplierText;

	public CCText scoreLabel;
	public CCText distanceLabel;
	public CCText cherriesLabel;
	public CCText multiplierLabel;
	public CCText goalsLabel;

	public GameObject shareButton;
	public GameObject statisticsButton;
	public GameObject nextButton;
	public GameObject cherriesButton;
	public GameObject melonsButton;
	public CoinButton coinButton;
	public LevelUpAnimation lvlUpAnimation;
	
	/// <summary>
	/// Stops a second press, or Escape, from removing the popup and loading the scene twice.
	/// </summary>
	private bool homePressed = false;

	void Start() 
	{
		SoundManager.playEndGame();
		
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
		
		coinButton.gameObject.SetActive(true);
		
		// Score
		scoreLabel.Font = FontLocalizer.getFont();
		scoreLabel.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		scoreLabel.Text = Localizer.getString("endGame_score");

		// Distance
		distanceLabel.Font = FontLocalizer.getFont();
		distanceLabel.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		distanceLabel.Text = Localizer.getString("endGame_distance");
		
		// Cherries
		cherriesLabel.Font = FontLocalizer.getFont();
		cherriesLabel.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		cherriesLabel.Text = Localizer.getString("endGame_cherries");

		// Multiplier
		multiplierLabel.Font = FontLocalizer.getFont();
		multiplierLabel.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		multiplierLabel.Text = Localizer.getString("endGame_multiplier");
		
		
		// Goals
		goalsLabel.Font = FontLocalizer.getFont();
		goalsLabel.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		goalsLabel.Text = Localizer.getString("goals_goals");
			
		// Distance is truncated to whole meters before scoring. For example, 123.9 m counts as
		// 123.
		int score = LevelUtils.score((int)levelController.distancePassed, levelController.cherries);
		scoreText.Text = Utils.intToString(score);
			
		// Reports three values under the ids "score", "metersOneRun" and "cherriesOneRun".
		AchievementsAndScoresOperations.instance.reportScore(score, "score");
		AchievementsAndScoresOperations.instance.reportScore((int)levelController.distancePassed, "metersOneRun");
		AchievementsAndScoresOperations.instance.reportScore(levelController.cherries, "cherriesOneRun");
		
		// Distance
		distanceText.Font = FontLocalizer.getFont();
		distanceText.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		distanceText.Text = Localizer.getString("endGame_meters", new string[]{ Utils.intToString((int)levelController.distancePassed)});
		
		cherriesText.Text = Utils.intToString(levelController.cherries);
		
		multiplierText.Text = "x" + LevelUtils.multiplier();
		
		
		// Buttons 
		InteractionUtils.addObject(homeButton, "onHomePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(shareButton, "onSharePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(statisticsButton, "onStatisticsPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(cherriesButton, "onStorePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(melonsButton, "onStorePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(nextButton, "onNextPressed", gameObject, Utils.getCamera("HudCam"));
	
        // The action is flagged once per player. The check avoids writing the flag again on later
        // runs past 100 m.
        if(levelController.distancePassed >= 100 && !Configuration.actionCompleted(Actions.DISTANCE_100M))
        {
            Configuration.actionCompleted(Actions.DISTANCE_100M, true);
        }
		
        // Show login popup if the zone is not unlocked
		if(!ZoneController.instance.isZoneUnlocked(ZONE_TYPE.CAVE))
		{
			// The coin animation stays paused while the login popup covers this screen;
			// onLoginClosed turns it back on.
			coinButton.enableAnimation(false);
			PopupManager.instance.showEndGameLoginPopup("onLoginClosed", gameObject);
		}
		else
		{
			StartCoroutine(checkForLvlUp());
			summaryGoals.setupGoals();		
		}
		
		// Flurry Analytics.
		Dictionary<string, string>  __param = new Dictionary<string, string>(); 
		__param[FlurryEvents.SAVE_ME_USED] = levelController.saveMeUsed.ToString();
		
		Dictionary<string, string>  __parameters = new Dictionary<string, string>(); 
		int distanceR = (int)levelController.distancePassed;
		string levelDistance;
		
		// Each range includes its lower bound. For example, 150 m falls in "100-200", 100 m falls
		// in "100-200", 5000 m falls in "5000+", and a distance below 50, negative included, falls
		// in "<50".
		if(distanceR < 50)
		{
			levelDistance = "<50";
		}
		else if(distanceR >= 50  && distanceR < 100)
		{
			levelDistance = "50-100";
		}
		else if(distanceR >= 100  && distanceR < 200)
		{
			levelDistance = "100-200";
		}
		else if(distanceR >= 200  && distanceR < 500)
		{
			levelDistance = "200-500";
		}
		else if(distanceR >= 500  && distanceR < 1000)
		{
			levelDistance = "500-1000";
		}
		else if(distanceR >= 1000  && distanceR < 2000)
		{
			levelDistance = "1000-2000";
		}
		else if(distanceR >= 2000  && distanceR < 5000)
		{
			levelDistance = "2000-5000";
		}
		else if(distanceR >= 5000)
		{
			levelDistance = "5000+";
		}
		else
		{
			levelDistance = "error..";
		}

		// The same distance range is stored under one of two keys, chosen by whether save-me was
		// used at least once.
		if(levelController.saveMeUsed > 0)
		{
			__parameters[FlurryEvents.WITH_SAVE_ME] = levelDistance;
		}
		else
		{
			__parameters[FlurryEvents.WITHOUT_SAVE_ME] = levelDistance;
		}
		
		Dictionary<string, string>  __paraM = new Dictionary<string, string>(); 
		__paraM[FlurryEvents.TURBO_USED] = levelController.usedFlashes.ToString();
		
		Dictionary<string, string>  __par = new Dictionary<string, string>(); 
		__par[FlurryEvents.BY_SESSION] = levelController.melons.ToString();

		Dictionary<string, string>  __para = new Dictionary<string, string>(); 
		int c = levelController.cherries;
		// Integer division floors the count to a hundred. For example, 257 cherries gives
		// "200-300", 300 gives "300-400" and 0 gives "0-100".
		int leveldownCherry = (c/100) * 100;
		int levelupCherry = ((c/100) + 1) * 100;
		string levelCherry = leveldownCherry.ToString() + "-" + levelupCherry.ToString();
		__para[FlurryEvents.BY_SESSION] = levelCherry;

		Dictionary<string, string>  __pa = new Dictionary<string, string>(); 
		__pa[FlurryEvents.BY_SESSION] = levelController.maxCombos.ToString();
		
		Dictionary<string, string>  __p = new Dictionary<string, string>(); 
		__p[FlurryEvents.BY_SESSION] = levelController.treasureBoxes.ToString();
	}
	
	/// <summary>
	/// Compares the real level with the stored player level. The animation and the new stored level
	/// happen only when the real level is higher, so each level-up plays once. The one-second wait
	/// lets the summary settle first, and the coroutine stops if this object is destroyed during
	/// the wait.
	/// </summary>
	private IEnumerator checkForLvlUp()
	{
		int currentLevel = LevelUtils.getRealLevel();
		if(currentLevel > Configuration.playerLevel())
		{
			yield return new WaitForSeconds(1f);
			
			lvlUpAnimation.startAnim();
			Configuration.playerLevel(currentLevel);
		}
	}

	// Home button pressed
	public void onHomePressed() 
	{
		if (!homePressed)
		{
			homePressed = true;
			
			SoundManager.playButton();
			
			// The popup is removed and the loading screen shown before the game scene loads.
			PopupManager.instance.removePopup(gameObject);
			
			levelController.loadingScreen.SetActive(true);
			
			Dictionary<string, string>  parameters = new Dictionary<string, string>();
			parameters[FlurryEvents.BY_SESSION] = FlurryEvents.SCREEN_SUMMARY;
			
			Application.LoadLevel(Scenes.GAME);
		} 
	}
	
	/// <summary>
	/// Receives the callback named in Start when the login popup closes, and runs the steps Start
	/// deferred for a locked zone.
	/// </summary>
	public void onLoginClosed()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
		coinButton.enableAnimation(true);
		StartCoroutine(checkForLvlUp());
		summaryGoals.setupGoals();
	}

	public void onSharePressed()
	{
		SoundManager.playButton();

		// The capture is written later in the frame, so sendShare waits before checking for the
		// file.
		Application.CaptureScreenshot(screenshotFilename);
		
		StartCoroutine(sendShare());
		
		Dictionary<string, string>  __parameters = new Dictionary<string, string>(); 
		__parameters[FlurryEvents.SHARE_SUMMARY] = "Count";
	}

	/// <summary>
	/// After a second it deletes the screenshot if it exists; otherwise it prints the path it
	/// checked.
	/// </summary>
	private IEnumerator sendShare()
	{
		// wait for screenshot to finish
		yield return new WaitForSeconds(1);
	
		string pathToImage = Path.Combine(Application.persistentDataPath, screenshotFilename);
		
		if (!File.Exists(pathToImage))
		{
			print("there is no screenshot avaialable at path: " + pathToImage);
		}
		else
		{
			File.Delete(pathToImage);
		}
	}
	
	public void onStatisticsPressed()
	{
		coinButton.enableAnimation(false);
		SoundManager.playButton();
		// The HUD camera is set on the popup manager before each child popup is shown.
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showStatisticsPopup("onStatisticsClosed", gameObject);
	}
	
	public void onStatisticsClosed()
	{
		coinButton.enableAnimation(true);
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
	}
	
	public void onStorePressed()
	{
		SoundManager.playButton();
		coinButton.enableAnimation(false);
		
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showStorePopup("onStoreClosed", gameObject, false);
	}
	
	public void onStoreClosed()
	{
		coinButton.enableAnimation(true);
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
	}

	public void onNextPressed()
	{
		print("on next pressed");
		SoundManager.playButton();
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		// No closed callback is named. The try-again callback and its target are passed through to
		// the upgrades popup.
		PopupManager.instance.showUpgradesPopup(string.Empty, gameObject, true, levelController, true, tryAgainCallback, tryAgainCallbackTarget);
	}
	
	private void Update()
	{
        // Escape acts only while the marker shows the summary. Child popups change the marker, so
        // Escape then stays with the child popup.
        if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_SUMMARY)
        {
            onHomePressed();
        }
	}

	void OnDestroy()
	{
		// Goals are set up again as this summary goes away.
		GoalsData.setupCurrentGoals();
		
		InteractionUtils.removeObject(nextButton);
		InteractionUtils.removeObject(cherriesButton);
		InteractionUtils.removeObject(melonsButton);
		InteractionUtils.removeObject(homeButton);
		InteractionUtils.removeObject(shareButton);
		InteractionUtils.removeObject(statisticsButton);
	}
}
