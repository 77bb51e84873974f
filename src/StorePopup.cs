/*
 * Sets the title's font, its two materials (shadow first, then black outline) and its localized
 * text, then hooks up the close button through InteractionUtils on HudCam. The opener must set
 * callbackTarget and closedCallback before closing, as onClosePressed sends to the target without
 * a null test.
 */
using UnityEngine;

/// <summary>
/// The store, whose FruitsBuyQuantity items label themselves; close and Escape send closedCallback
/// to callbackTarget.
/// </summary>
public class StorePopup : MonoBehaviour {

	[HideInInspector]
	public string		closedCallback;
	[HideInInspector]
	public GameObject	callbackTarget;

	public CCText		titleText;
	public GameObject	closeButton;

	void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_STORE);

		titleText.Font = FontLocalizer.getFont();
		titleText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		titleText.Text = Localizer.getString("storePopup_title");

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
	/// Removes the close-button registration made in Start.
	/// </summary>
	void OnDestroy() {
		InteractionUtils.removeObject (closeButton);
	}
}
