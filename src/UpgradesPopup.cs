/*
 * Runs an upgrades popup. Start localizes the title and registers the buttons' tap handlers by
 * method name with InteractionUtils, and OnDestroy removes the same set. With fromSummary set,
 * close is hidden and home and next appear: home reloads the GAME scene behind a loading screen,
 * and next opens the choose-bug popup with the try-again callback. Close sends closedCallback to
 * its target and removes the popup through PopupManager. Escape acts as close or home, depending
 * on fromSummary.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradesPopup : MonoBehaviour {

	public string 			closedCallback;
	public GameObject 		closeCallbackTarget;

	public string 			tryAgainCallback;
	public GameObject 		tryAgainCallbackTarget;

	[HideInInspector]
	public LevelController	levelController;

	[HideInInspector]
	public bool				fromSummary;

	public GameObject		closeButton;
	public GameObject		buyFruitsButton;
	public GameObject		homeButton;
	public GameObject		nextButton;

	public CCText			buyFruitsText;
	public CCText			upgradesText;

	private bool			homePressed;

	void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_UPGRADES);

		upgradesText.Font = FontLocalizer.getFont();
		upgradesText.renderer.materials = new Material[] { FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black) };
		upgradesText.Text = Localizer.getString("upgradesPopup_upgrades");

		// scene upgrade popup
		if (fromSummary) {
			closeButton.SetActive(false);

			homeButton.SetActive(true);
			nextButton.SetActive(true);

			InteractionUtils.addObject(homeButton, "onHomePressed", gameObject, Utils.getCamera("HudCam"));
			InteractionUtils.addObject(nextButton, "onNextPressed", gameObject, Utils.getCamera("HudCam"));
		}
		
		// This is registered even when close was hidden, and OnDestroy always removes it.
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
	}

	public void onClosePressed() {
		SoundManager.playButton ();

		// Default SendMessage options require a receiver, so closedCallback must name a method on
		// the target.
		closeCallbackTarget.SendMessage(closedCallback);

		PopupManager.instance.removePopup(gameObject);
	}

	public void onHomePressed() {
		// homePressed stops a second tap or Escape from starting the scene load twice before the
		// level changes.
		if (!homePressed) {
			homePressed = true;

			SoundManager.playButton ();
		
			PopupManager.instance.removePopup(gameObject);
		
			levelController.loadingScreen.SetActive(true);
		
			Dictionary <string, string> flurry = new Dictionary<string, string>();
			flurry[FlurryEvents.BY_SESSION] = FlurryEvents.SCREEN_UPGRADES;

			Application.LoadLevel(Scenes.GAME);
		}
	}

	public void onNextPressed() {
		SoundManager.playButton ();

		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showChooseBugPopup(string.Empty, gameObject, true, levelController, true, tryAgainCallback, tryAgainCallbackTarget);
	}

	void Update () {
		// Escape is ignored unless the last screen recorded is the one Start set, so another
		// screen recorded after this popup turns off Escape here.
		if(Input.GetKeyDown(KeyCode.Escape) && (Configuration.lastScreen() == FlurryEvents.SCREEN_UPGRADES)) {
			if (!fromSummary) {
				onClosePressed();
			} else {
				onHomePressed();
			}
		}
	}

	void OnDestroy() {
		InteractionUtils.removeObject (closeButton);
		
		// scene upgrade popup
		if (fromSummary) {
			InteractionUtils.removeObject (nextButton);
			InteractionUtils.removeObject (homeButton);
		}
	}

}
