/*
 * Shows a popup in one of two layouts, chosen by isForRate. The offerwall layout has a localized
 * title and description and a registered Tapjoy button. The rate layout has a fixed "Social" title
 * and a rate button. Both the close button and Escape notify callbackTarget by SendMessage and
 * remove the popup at once, with no animation. OnDestroy unregisters the same layout button that
 * Start registered, plus the close button.
 */
using UnityEngine;
using Prime31;

public class FreePopup : MonoBehaviour {
	
	[HideInInspector]
	public string closedCallback;
	[HideInInspector]
	public GameObject callbackTarget;
	
	public GameObject offerwalls;
	public GameObject rateOptions;
	
	/// <summary>
	/// Must be set before Start, because Start and OnDestroy both branch on it to pick the layout
	/// and its button.
	/// </summary>
	[HideInInspector]
	public bool isForRate = false;
	
	public GameObject closeButton;
	public CCText closeText;
	public CCText titleText;
	public CCText tapJoyDesc;
	
	public GameObject tapjoyButton; 
	public GameObject rateButton; 
	
	void Start ()
	{
		Configuration.lastScreen(FlurryEvents.SCREEN_FREE);

		// Close
		closeText.Font = FontLocalizer.getFont();
		closeText.renderer.materials = new Material[]{FontLocalizer.getOutline(FontOutlineColor.Black)};
		closeText.Text = Localizer.getString("popup_close");

		if(!isForRate)
        {
			rateOptions.SetActive(false);
		    offerwalls.SetActive( true );
		
			// Title
			titleText.Font = FontLocalizer.getFont();
			titleText.renderer.materials = new Material[]{FontLocalizer.getShadow(), FontLocalizer.getOutline(FontOutlineColor.Black)};
			titleText.Text = Localizer.getString("freePopup_title");
		
			// Tapjoy
			tapJoyDesc.Font = FontLocalizer.getFont();
			tapJoyDesc.renderer.materials = new Material[]{FontLocalizer.getSmooth()};
			tapJoyDesc.Text = Localizer.getString("freePopup_tapjoyDesc");
			
			InteractionUtils.addObject(tapjoyButton, "onTapjoyPressed", gameObject, Utils.getCamera("HudCam"));
		
        }
		else
        {
			offerwalls.SetActive( false );
			rateOptions.SetActive(true);
			titleText.Text = "Social";
			InteractionUtils.addObject(rateButton, "onRatePressed", gameObject, Utils.getCamera("HudCam"));
        }
		
		InteractionUtils.addObject(closeButton, "onClosePressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	void Update ()
	{
        // Escape closes this popup without checking the last-screen marker.
        if ( Input.GetKeyDown(KeyCode.Escape))
        {
            onClosePressed();
        }
	}
	
	public void onTapjoyPressed()
	{
	}
	
	public void onClosePressed()
	{
		SoundManager.playButton();
		
		if(isForRate)
		{
			// Only the rate layout restores the scratch-card screen marker. The offerwall layout
			// leaves the marker as it is.
			Configuration.lastScreen(FlurryEvents.SCREEN_SCRATCH_CARD);
		}
		
		callbackTarget.SendMessage(closedCallback);
		PopupManager.instance.removePopup(gameObject);
	}
	
	public void onRatePressed()
	{
	}

	void OnDestroy()
	{
		if(!isForRate)
        {
			InteractionUtils.removeObject(tapjoyButton);
        }
		else
        {
			InteractionUtils.removeObject(rateButton);
        }
		// Close
		InteractionUtils.removeObject(closeButton);
	}
}
