/*
 * Fills its texts with the localized font and a material from FontLocalizer, then registers the
 * close button with InteractionUtils against the camera named HudCam so that a press calls
 * onClosePressed on this object. The opener must set callbackTarget and closedCallback before the
 * popup can be closed, because onClosePressed sends to the target without a null test. The popup
 * then plays the button sound, notifies the target and asks PopupManager to remove it.
 */
using UnityEngine;

/// <summary>
/// Shows the saved best score and player level; close and Escape send closedCallback to
/// callbackTarget.
/// </summary>
public class StatisticsPopup : MonoBehaviour {

	[HideInInspector]
	public string		closedCallback;
	[HideInInspector]
	public GameObject	callbackTarget;

	public CCText		statisticsText;
	public CCText		closeText;
	public GameObject	closeButton;

	void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_STATISTICS);

		statisticsText.Font = FontLocalizer.getFont();
		statisticsText.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		// The statistics string gets two arguments in this order: the highest saved score, then
		// the player level, each as plain decimal text.
		statisticsText.Text = Localizer.getString("statisticsPopup_statistics", new string[]{ Utils.intToString(Configuration.highestScore()), Utils.intToString(Configuration.playerLevel())});

		closeText.Font = FontLocalizer.getFont();
		closeText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.Black)};
		closeText.Text = Localizer.getString("popup_close");

		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			onClosePressed();
		}
	}

	public void onClosePressed() {
		SoundManager.playButton ();

		callbackTarget.SendMessage(closedCallback);

		PopupManager.instance.removePopup(gameObject);
	}

	/// <summary>
	/// Undoes the addObject registration from Start, so the interaction code keeps no entry for a
	/// button that is gone.
	/// </summary>
	void OnDestroy() {
		InteractionUtils.removeObject (closeButton);
	}
}
