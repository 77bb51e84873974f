using UnityEngine;

/// <summary>
/// Shows the coins won for the daily challenge with a pop-in tween.
/// </summary>
public class DailyChallengeCompletedBonus : MonoBehaviour
{
	public CCText amountText;
	
	public void startAnimation(int amount)
	{
		amountText.Text = Localizer.getString("dailyChallenge_bonus", new string[]{ Utils.intToString(amount)});
		gameObject.SetActive(true);
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", "easeOutBack"));
	}
}
