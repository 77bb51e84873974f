using UnityEngine;

/// <summary>
/// Shows the level-up badge with a pop-in tween.
/// </summary>
public class LevelUpAnimation : MonoBehaviour
{
	public void startAnim()
	{
		gameObject.SetActive(true);
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", "easeOutBack"));
	}
}
