using UnityEngine;

/// <summary>
/// Pause menu showing the run's figures; resume and Escape send closedCallback to callbackTarget.
/// </summary>
public class PausePopup : MonoBehaviour {

	/// <summary>
	/// Distance, cherries, red and green cherries, magnets, used melons, used turbos, longest
	/// distance without cherries and best combo, in this order.
	/// </summary>
	[HideInInspector]
	public int[]		figures;

	[HideInInspector]
	public string		closedCallback;
	[HideInInspector]
	public GameObject	callbackTarget;

	public CCText		figuresText;
	public CCText		resumeText;
	public GameObject	resumeButton;

	void Start () {
		Configuration.lastScreen(FlurryEvents.SCREEN_MENU);

		figuresText.Font = FontLocalizer.getFont();
		figuresText.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		figuresText.Text = Localizer.getString("pausePopup_figures", System.Array.ConvertAll(figures, Utils.intToString));

		resumeText.Font = FontLocalizer.getFont();
		resumeText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.Black)};
		resumeText.Text = Localizer.getString("pausePopup_resume");

		InteractionUtils.addObject(resumeButton, "onResumePressed", gameObject, Utils.getCamera("HudCam"));
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			onResumePressed();
		}
	}

	public void onResumePressed() {
		SoundManager.playButton ();

		callbackTarget.SendMessage(closedCallback);

		PopupManager.instance.removePopup(gameObject);
	}

	void OnDestroy() {
		InteractionUtils.removeObject (resumeButton);
	}
}
