/*
 * Shows an animated cave-zone popup at the end of a run. Start scales the content in, localizes
 * the texts, and then picks one of two cases. When the real level is below 1 it shows a play
 * prompt. Otherwise it unlocks the cave zone at once. The popup closes in the same way from either
 * button, from Escape, or from the login and invite success handlers. onClosePressed scales the
 * content out, and only when that tween ends does onContentScaled notify callbackTarget and remove
 * the popup. The last-screen marker is set to the login screen here and back to the summary on
 * close, and Update tests it to decide whether Escape applies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

public class EndGameLoginPopup : MonoBehaviour
{
	private const int PLAY_POPUP_LEVEL = 1;
	private const int LOGIN_POPUP_LEVEL = 2;
	
	public GameObject content;
	public CCText titleText;
	public CCText description;
	public GameObject closeButton;
	public GameObject uselessButton;
	public Texture2D newTexture;
	
   	public Renderer pictureRenderer;
		
	/// <summary>
	/// Method name sent to callbackTarget once the closing tween has finished.
	/// </summary>
	public string closedCallback;
	public GameObject callbackTarget;
	
	// Use this for initialization
	
	void Start()
	{
		// Intro animation
		GameObject gameObject = content;
		// ScaleFrom starts the content at zero scale and grows it to its authored scale over half
		// a second.
		iTween.ScaleFrom(gameObject, new Hashtable() {
			{ "x", 0 },
			{ "y", 0 },
			{ "time", 0.5f },
			{ "easetype", "easeOutBack" },
		});
		
		// Update checks this marker, so Escape closes this popup only while it is the last
		// recorded screen.
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY_LOGIN);
	
		// Title
		titleText.Font = FontLocalizer.getFont();
		titleText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
		titleText.Text = Localizer.getString("loginPopup_title");
		
		// Description
		description.Font = FontLocalizer.getFont();
		description.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
		description.Text = Localizer.getString("unlockModule_description", new string[]{ ZoneController.LVL_UNLOCK_CAVE.ToString()});
	
		pictureRenderer.material.mainTexture = newTexture; 
		
		int levelNumber = LevelUtils.getRealLevel();
		// A real level below 1 gets the play prompt. Any other level unlocks the cave right away,
		// before the player presses anything.
		if(levelNumber < 1)
		{
			titleText.Text = Localizer.getString("unlockModule_titlePlay", new string[]{ "1"});
			description.Text = string.Empty;
			uselessButton.SetActive(true);
		}
		else
		{
			ZoneController.instance.unlockZone(ZONE_TYPE.CAVE);
			titleText.Text = Localizer.getString("unlockModule_titleUnlocked");
			description.Text = string.Empty;
			uselessButton.SetActive(true);
		}
		// Close button
		InteractionUtils.addObject(closeButton, "onClosePressed", this.gameObject, Utils.getCamera("HudCam"));
		// Both buttons run the same close path, so each one triggers the closing tween and the
		// callback.
		InteractionUtils.addObject(uselessButton, "onClosePressed", this.gameObject, Utils.getCamera("HudCam"));
	}

	
	private void onInvitePressed()
	{
		SoundManager.playButton();
		
		logFlurryEvent (FlurryEvents.WITH_INVITE, FlurryEvents.CLICKED);
	}
	
	public void onClosePressed()
	{
		// Resetting the marker first stops Update from calling onClosePressed again while the
		// closing tween runs.
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
		SoundManager.playButton();
		
		// Close animation
		GameObject gameObject = content;
		// The callback and removal wait for onComplete, so the popup stays in place until it has
		// scaled to zero.
		iTween.ScaleTo(gameObject, new Hashtable() {
			{ "x", 0 },
			{ "y", 0 },
			{ "time", 0.5f },
			{ "easetype", "easeInBack" },
			{ "onComplete", "onContentScaled" },
			{ "onCompleteTarget", this.gameObject }
		});

		
		if(LevelUtils.getRealLevel() == 2)
		{
		}
	}
	
	private void onContentScaled()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_SUMMARY);
		// The receiver gets the message before this popup is removed.
		callbackTarget.SendMessage(closedCallback);
		
		PopupManager.instance.removePopup(gameObject);
	}

	/// <summary>
	/// Unlocks the cave before closing, so the zone is already open when the closed callback
	/// reaches its receiver.
	/// </summary>
	private void onLoginSucceeded()
	{
		ZoneController.instance.unlockZone(ZONE_TYPE.CAVE);
		onClosePressed();
		logFlurryEvent (FlurryEvents.WITH_LOGIN, FlurryEvents.SUCCEEDED);
	}

	private void onInviteDialogSuccess( string url ) 
	{
		ZoneController.instance.unlockZone(ZONE_TYPE.CAVE);
		onClosePressed();
		logFlurryEvent (FlurryEvents.WITH_INVITE, FlurryEvents.SUCCEEDED);
	}

	private void onInviteDialogFailed( P31Error error ) 
	{

	}
	
	private void Update()
	{
        if (Input.GetKeyDown(KeyCode.Escape) && Configuration.lastScreen() == FlurryEvents.SCREEN_SUMMARY_LOGIN)
        {
            onClosePressed();
        }
    }

	private void logFlurryEvent(string key, string param)
	{
		Dictionary<string, string>  __params = new Dictionary<string, string>(); 
		__params[key] = param;
	}
	
	/// <summary>
	/// Unregisters the two buttons that Start registered.
	/// </summary>
	void OnDestroy()
	{
		InteractionUtils.removeObject(closeButton);
		InteractionUtils.removeObject(uselessButton);
		
	}
}
