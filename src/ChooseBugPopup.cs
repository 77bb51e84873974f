using UnityEngine;

/// <summary>
/// Last screen before a new run: play removes the popup and sends tryAgainCallback to its target.
/// </summary>
public class ChooseBugPopup : MonoBehaviour {

	[HideInInspector]
	public string		tryAgainCallback;
	[HideInInspector]
	public GameObject	tryAgainCallbackTarget;

	public CCText		playText;
	public GameObject	playButton;

	void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_CHOOSE_CHAR);

		playText.Font = FontLocalizer.getFont();
		playText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.Black)};
		playText.Text = Localizer.getString("chooseBugPopup_play");

		InteractionUtils.addObject(playButton, "onPlayPressed", gameObject, Utils.getCamera("HudCam"));
	}

	public void onPlayPressed() {
		SoundManager.playButton ();

		PopupManager.instance.removePopup(gameObject);

		tryAgainCallbackTarget.SendMessage(tryAgainCallback);
	}

	void OnDestroy() {
		InteractionUtils.removeObject (playButton);
	}
}
