/*
 * Runs the in-run HUD: the score, cherry and meter labels, the pause and turbo buttons, the bolt
 * and magnet icons, and the turbo recharge overlay. The pause button, Escape and the app going to
 * the background all show the pause popup. Its close callback starts the countdown, and the end of
 * the countdown unpauses the level and the music. Turbo is gated by canTurbo. fillTurbo animates
 * the overlay's _Cutoff from 0.01 to 1 and schedules resetTurbo after the same recharge time, and
 * resetTurbo sets canTurbo again. Icon blinking bounces between two tween-completion callbacks
 * until enableLightning or enableMagnet stops the tween.
 */
using UnityEngine;

public class GameHud : MonoBehaviour 
{
	public LevelController levelController;

	public CCText scoreLabel;
	public CCText cherriesLabel;
	public CCText metersLabel;
	public TextMesh currentModuleText;

	public StartCountDown countDownScr;
	public NewHighScoreAnimation newHighscoreScript;

	public GameObject pauseButton;
	public GameObject lightningButton;
	public GameObject boltIcon;
	public GameObject boltOverlay;
	public GameObject boldEffect;
	public GameObject magnetIcon;

	public DailyChallengeCompletedBonus dailyChallengeCompletedBonus;

	/// <summary>
	/// The best score is captured at Start and at each reset, so the run is compared against the
	/// score from before it began.
	/// </summary>
	private int currentHighscore;
	/// <summary>
	/// Makes the highscore check fire at most once per run.
	/// </summary>
	private bool hadNewHighscore = false;

	private int currentScore;

	private bool canTurbo = true;

	// Use this for initialization
	void Start () 
	{
		boltIcon.SetActive(false);
		magnetIcon.SetActive(false);

		currentHighscore = Configuration.highestScore();

		InteractionUtils.addObject(pauseButton, "onPause", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(lightningButton, "onLightningPressed", gameObject, Utils.getCamera("HudCam"));

		// This is a static event, so OnDestroy must remove the handler or the event keeps calling
		// a destroyed HUD.
		LevelController.turboEvent += onLightningPressed;

	}

	public void startDailyChallengeCompletedBonusAnim(int amount)
	{
		dailyChallengeCompletedBonus.startAnimation(amount);
	}

	public void resetHud()
	{
		enableMagnet(false);
		enableLightning(false);

		// Cancels any resetTurbo still waiting from fillTurbo. resetTurbo(true) then stops the
		// overlay tween and makes turbo ready.
		CancelInvoke();

		resetTurbo(true);

		currentHighscore = Configuration.highestScore();


		cherriesLabel.Text = "0".ToString();
		scoreLabel.Text = "0".ToString();
		metersLabel.Text = "0".ToString();
		
		currentScore = 0;
		
		hadNewHighscore = false;
	}

	public void gameStarted()
	{
		gameObject.SetActive(true);
	}

	public void OnApplicationPause(bool pauseState) 
	{
		if(pauseState)
		{
			if(!levelController.paused)
			{
				onPause();
			}}
		else
		{
		}
	}

	private void onPause()
	{
		// While the countdown object has a running tween, the pause is ignored, so a resume
		// countdown cannot be interrupted.
		if(!levelController.paused && iTween.Count(countDownScr.gameObject) == 0)
		{
			SoundManager.playButton();

			levelController.pause(true);
			BackgroundMusic.instance.pauseMusic(true);

			PopupManager.instance.hudCam = Utils.getCamera("HudCam");

			PopupManager.instance.showPausePopup((int)levelController.distancePassed, levelController.cherries, levelController.redCherries, levelController.greenCherries, levelController.magnets, levelController.usedMelons, levelController.usedFlashes, (int)levelController.maxDistanceNoCherries, levelController.maxCombos, "onPausePopupClosed", gameObject);
		}

	}

	public void onPausePopupClosed()
	{
		startCountDown ("onPauseCountDownFinished", gameObject);
	}

	public void onPauseCountDownFinished()
	{
		levelController.pause(false);
		BackgroundMusic.instance.pauseMusic(false);
	}

	public void animateNewHighscore(string msg)
	{
		newHighscoreScript.AnimateHighscore(msg);
	}

	private void onLightningPressed()
	{
		// Turbo needs all of these: the tutorial passed, no active magnet or lightning, a finished
		// recharge, and at least one lightning left.
		if (Configuration.tutorialPassed() && !MagnetContoller.instance.hasMagnet && !LightningController.instance.hasLightning && canTurbo && Configuration.lightnings() > 0)
		{
			canTurbo = false;
			
			levelController.gotLightning();

			// The overlay drops to 0.01, the same value the fill tween in fillTurbo starts from.
			boltOverlay.renderer.material.SetFloat("_Cutoff", 0.01f);
		}
	}

	public void enableLightning(bool status)
	{
		boltIcon.transform.localScale = new Vector3(1f, 1f, 1f);
		iTween.Stop(boltIcon);
		boltIcon.SetActive(status);
	}

	public void fillTurbo()
	{
		// Recharge time is FILL_TURBO_TIME minus the upgrade level times
		// UPDATE_TURBO_RECHARGE_TIME. For example, if these were 10 and 1, upgrade level 3 would
		// give 7 seconds. The same expression drives the fill tween and the timed resetTurbo.
		Invoke("resetTurbo", LightningController.FILL_TURBO_TIME - Configuration.upgrade("turboRechargeDecrease") * LightningController.UPDATE_TURBO_RECHARGE_TIME); 
		
		iTween.ValueTo(boltOverlay, iTween.Hash("name", "fillTurbo", "from", 0.01f, "to", 1.0f, "time", LightningController.FILL_TURBO_TIME - Configuration.upgrade("turboRechargeDecrease") * LightningController.UPDATE_TURBO_RECHARGE_TIME, "delay", 0, "easetype", "linear", "oncomplete", "onfillTurboTimerComplete", "oncompletetarget", gameObject, "onupdate", "onfillTurboTimerUpdate", "onupdatetarget", gameObject));
		
		boldEffect.transform.localPosition = new Vector3(0f, -1f, -0.2f);
		boldEffect.particleEmitter.emit = true;
		// The particle effect rises over one second less than the recharge, so it reaches the top
		// before the overlay fills.
		iTween.MoveTo(boldEffect, iTween.Hash("y", 1, "time", LightningController.FILL_TURBO_TIME - Configuration.upgrade("turboRechargeDecrease") * LightningController.UPDATE_TURBO_RECHARGE_TIME - 1, "islocal", true, "easetype", "linear"));
	}
	
	private void onfillTurboTimerComplete()
	{
		boldEffect.particleEmitter.emit = false;;
	}

	private void onfillTurboTimerUpdate(float val)
	{
		boltOverlay.renderer.material.SetFloat("_Cutoff", val);
	}

	public void resetTurbo()
	{
		resetTurbo(false);
	}

	/// <summary>
	/// Callers from outside pass true to stop a fill still in progress. The timed Invoke passes
	/// false because the fill tween has the same length.
	/// </summary>
	public void resetTurbo(bool stopTween)
	{
		if(stopTween)
		{
			iTween.Stop(boltOverlay);
		}

		canTurbo = true;
		boltOverlay.renderer.material.SetFloat("_Cutoff", 1);
		boldEffect.particleEmitter.emit = false;;
	}

	public void lightningStartBlink()
	{
		lightningStartScaleUp();
	}

	private void lightningStartScaleUp()
	{
		// The scale changes relative to the current scale, 0.3 down and then 0.3 back up.
		// enableLightning resets the scale to 1 because a stop mid-tween can leave the icon
		// shrunk.
		iTween.ScaleTo(boltIcon, iTween.Hash(
			"x", boltIcon.transform.localScale.x - 0.3f, 
			"y", boltIcon.transform.localScale.y - 0.3f, 
			"z", boltIcon.transform.localScale.z - 0.3f, 
			"time", 0.2, 
			"easetype", "easeInBack", 
			"onComplete", "onLightningScaledUp", 
			"onCompleteTarget", gameObject));
	}

	private void onLightningScaledUp()
	{
		lightningStartScaleDown();
	}

	private void lightningStartScaleDown()
	{
		iTween.ScaleTo(boltIcon, iTween.Hash(
			"x", boltIcon.transform.localScale.x + 0.3f, 
			"y", boltIcon.transform.localScale.y + 0.3f, 
			"z", boltIcon.transform.localScale.z + 0.3f, 
			"time", 0.2, 
			"easetype", "easeOutElastic", 
			"onComplete", "onLightningScaledDown", 
			"onCompleteTarget", gameObject));
	}
	
	private void onLightningScaledDown()
	{
		lightningStartScaleUp();
	}

	public void enableMagnet(bool status)
	{
		magnetIcon.transform.localScale = new Vector3(1f, 1f, 1f);
		iTween.Stop(magnetIcon);
		magnetIcon.SetActive(status);
	}

	public void magnetStartBlink()
	{
		magnetStartScaleUp();
	}

	private void magnetStartScaleUp()
	{
		iTween.ScaleTo(magnetIcon, iTween.Hash(
			"x", magnetIcon.transform.localScale.x - 0.3f, 
			"y", magnetIcon.transform.localScale.y - 0.3f, 
			"z", magnetIcon.transform.localScale.z - 0.3f, 
			"time", 0.2, 
			"easetype", "easeInBack", 
			"onComplete", "onMagnetScaledUp", 
			"onCompleteTarget", gameObject));
	}

	private void onMagnetScaledUp()
	{
		magnetStartScaleDown();
	}

	private void magnetStartScaleDown()
	{
		iTween.ScaleTo(magnetIcon, iTween.Hash(
			"x", magnetIcon.transform.localScale.x + 0.3f, 
			"y", magnetIcon.transform.localScale.y + 0.3f, 
			"z", magnetIcon.transform.localScale.z + 0.3f, 
			"time", 0.2, 
			"easetype", "easeOutElastic", 
			"onComplete", "onMagnetScaledDown", 
			"onCompleteTarget", gameObject));
	}
	
	private void onMagnetScaledDown()
	{
		magnetStartScaleUp();
	}

	public void updateCherries(int amount)
	{
		cherriesLabel.Text = Utils.intToString(amount);
	}

	public void updateDistance(float distancePassed)
	{
		metersLabel.Text = Utils.intToString((int) distancePassed) + "m";

		// The score reads distance, cherries and multiplier from the level controller. The
		// parameter only feeds the meter label.
		currentScore = LevelUtils.score((int)levelController.distancePassed, levelController.cherries, levelController.multiplier);
		scoreLabel.Text = Utils.intToString(currentScore);

		checkForNewHighscore(currentScore);
	}

	public void startCountDown(string complete, GameObject target)
	{
		countDownScr.startCountDown(complete, target);
	}

	public void startCountDown()
	{
		countDownScr.startCountDown(null, null);
	}

	private void Update()
	{
        // Escape pauses only while the level is running.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!levelController.paused)
            {
                onPause();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && levelController.paused && PopupManager.isPopupActive())
        {
            PopupManager.instance.clearPopups();
        }
	}

	private void checkForNewHighscore(int currentScore)
	{
		if(hadNewHighscore)
		{
			return;
		}
		
		// The flag is set whenever the score passes the snapshot. The animation plays only if the
		// stored best score is above 1000.
		if((int)currentScore > (int) currentHighscore)
		{
			hadNewHighscore = true;
			if(Configuration.highestScore() > 1000)
			{
				animateNewHighscore("NEW HIGHSCORE");
			}
		}
	}

	public void OnDestroy()
	{
		InteractionUtils.removeObject(pauseButton);
		InteractionUtils.removeObject(lightningButton);
		
		
		// Removes the static event handler that Start added.
		LevelController.turboEvent -= onLightningPressed;
	}
}
