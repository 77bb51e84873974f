/*
 * Clones a prefab for each popup at a point along hudCam's forward axis that moves nearer with
 * each popup still open, copies the caller's callbacks and figures onto its component, and records
 * it. removePopup and clearPopups take popups off the list and destroy them, and isPopupActive
 * reports whether any remain. Opening needs hudCam set, and the static check needs an instance
 * after Awake.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens popups from their prefabs in front of hudCam, each newer one nearer, hands them their
/// arguments and keeps them until they are removed.
/// </summary>
public class PopupManager : MonoBehaviour
{
	public static PopupManager instance;
	
	/// <summary>
	/// Callers set it before they open a popup.
	/// </summary>
	public Camera hudCam;
	
	public GameObject endGameLoginPopupPrefab;
	public GameObject upgradesPopupPrefab;
	public GameObject chooseBugPopupPrefab;
	public GameObject pausePopupPrefab;
	public GameObject statisticsPopupPrefab;
	public GameObject storePopupPrefab;
	
	// Distance of the first popup from the camera, and how much nearer each next one stands
	public float popupDistance = 5f;
	public float popupStep = 0.5f;
	
	private List<GameObject> popups = new List<GameObject>();
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the PopupManager script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	private GameObject showPopup(GameObject prefab)
	{
		// With hudCam at (0,0,-10) looking along +z, the first popup stands at z -5, the second at
		// z -5.5, the tenth at z -9.5.
		Vector3 position = hudCam.transform.position + hudCam.transform.forward * (popupDistance - popups.Count * popupStep);
		GameObject popup = (GameObject)Instantiate(prefab, position, Quaternion.identity);
		popups.Add(popup);
		return popup;
	}
	
	public void showEndGameLoginPopup(string closedCallback, GameObject callbackTarget)
	{
		EndGameLoginPopup popup = showPopup(endGameLoginPopupPrefab).GetComponent<EndGameLoginPopup>();
		popup.closedCallback = closedCallback;
		popup.callbackTarget = callbackTarget;
	}
	
	/// <summary>
	/// removeCaller removes callbackTarget, the popup that opens this one.
	/// </summary>
	public void showUpgradesPopup(string closedCallback, GameObject callbackTarget, bool fromSummary, LevelController levelController, bool removeCaller, string tryAgainCallback, GameObject tryAgainCallbackTarget)
	{
		UpgradesPopup popup = showPopup(upgradesPopupPrefab).GetComponent<UpgradesPopup>();
		popup.closedCallback = closedCallback;
		popup.closeCallbackTarget = callbackTarget;
		popup.fromSummary = fromSummary;
		popup.levelController = levelController;
		popup.tryAgainCallback = tryAgainCallback;
		popup.tryAgainCallbackTarget = tryAgainCallbackTarget;
		
		if (removeCaller)
		{
			// The caller is removed only after the new popup is placed, so its position still
			// counted the caller.
			removePopup(callbackTarget);
		}
	}
	
	public void showChooseBugPopup(string closedCallback, GameObject callbackTarget, bool fromSummary, LevelController levelController, bool removeCaller, string tryAgainCallback, GameObject tryAgainCallbackTarget)
	{
		ChooseBugPopup popup = showPopup(chooseBugPopupPrefab).GetComponent<ChooseBugPopup>();
		popup.tryAgainCallback = tryAgainCallback;
		popup.tryAgainCallbackTarget = tryAgainCallbackTarget;
		
		if (removeCaller)
		{
			removePopup(callbackTarget);
		}
	}
	
	public void showPausePopup(int distance, int cherries, int redCherries, int greenCherries, int magnets, int usedMelons, int usedFlashes, int maxDistanceNoCherries, int maxCombos, string closedCallback, GameObject callbackTarget)
	{
		PausePopup popup = showPopup(pausePopupPrefab).GetComponent<PausePopup>();
		// The order here is the order PausePopup's figures and its text placeholders expect.
		popup.figures = new int[] { distance, cherries, redCherries, greenCherries, magnets, usedMelons, usedFlashes, maxDistanceNoCherries, maxCombos };
		popup.closedCallback = closedCallback;
		popup.callbackTarget = callbackTarget;
	}
	
	public void showStatisticsPopup(string closedCallback, GameObject callbackTarget)
	{
		StatisticsPopup popup = showPopup(statisticsPopupPrefab).GetComponent<StatisticsPopup>();
		popup.closedCallback = closedCallback;
		popup.callbackTarget = callbackTarget;
	}
	
	public void showStorePopup(string closedCallback, GameObject callbackTarget, bool removeCaller)
	{
		StorePopup popup = showPopup(storePopupPrefab).GetComponent<StorePopup>();
		popup.closedCallback = closedCallback;
		popup.callbackTarget = callbackTarget;
		
		if (removeCaller)
		{
			removePopup(callbackTarget);
		}
	}
	
	public void removePopup(GameObject popup)
	{
		// Removes by reference; Destroy also runs on an object that was never listed.
		popups.Remove(popup);
		Destroy(popup);
	}
	
	public void clearPopups()
	{
		foreach (GameObject popup in popups)
		{
			Destroy(popup);
		}
		// Emptied after the loop, since the list cannot change while it is enumerated.
		popups.Clear();
	}
	
	public static bool isPopupActive()
	{
		// Counts popups not yet removed, through the shared instance.
		return instance.popups.Count > 0;
	}
}
