using UnityEngine;

/// <summary>
/// Shows the new-highscore message with a pop-in tween.
/// </summary>
public class NewHighScoreAnimation : MonoBehaviour
{
	public CCText highscoreText;
	
	public void AnimateHighscore(string msg)
	{
		highscoreText.Text = msg;
		gameObject.SetActive(true);
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", "easeOutBack"));
	}
}
