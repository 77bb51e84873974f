/*
 * Shows a localized yes/no prompt with the given message. On a press it sends the named method to
 * callbackTarget and removes itself through PopupManager. The buttons are registered with
 * InteractionUtils in Start and removed in OnDestroy.
 */
using UnityEngine;

public class YesNoPopup : MonoBehaviour {

	public string		message;

	public string		yesCallback;
	public string		noCallback;
	public GameObject	callbackTarget;

	public CCText		textField;
	public GameObject	yesButton;
	public GameObject	noButton;

	public CCText		yesText;
	public CCText		noText;

	void Start () {
		textField.Font = FontLocalizer.getFont();
		textField.renderer.materials = new Material[]{FontLocalizer.getShadow()
											   		  ,FontLocalizer.getOutline(FontOutlineColor.Black)};
		textField.Text = message;

		yesText.Font = FontLocalizer.getFont();
		yesText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.Black)};
		yesText.Text = Localizer.getString("popup_yes");

		noText.Font = FontLocalizer.getFont();
		noText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.White)};
		noText.Text = Localizer.getString("popup_no");

		InteractionUtils.addObject(yesButton, "onYesPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(noButton, "onNoPressed", gameObject, Utils.getCamera("HudCam"));
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape counts as No, callback included.
			onNoPressed();
		}
	}

	public void onYesPressed() {
		SoundManager.playButton ();

		// Unlike the No path, this has no null check and requires a receiver, so callbackTarget
		// and yesCallback must both be set.
		callbackTarget.SendMessage(yesCallback);

		PopupManager.instance.removePopup(gameObject);
	}

	public void onNoPressed() {
		SoundManager.playButton ();

		if (callbackTarget != null) {
			callbackTarget.SendMessage(noCallback, SendMessageOptions.DontRequireReceiver);
		}

		PopupManager.instance.removePopup(gameObject);
	}

	void OnDestroy() {
		InteractionUtils.removeObject (yesButton);
		InteractionUtils.removeObject (noButton);
	}
}
