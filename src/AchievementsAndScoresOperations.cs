/*
 * Keeps the first instance as the shared one and passes scores to Social.ReportScore, printing the
 * board's name when the platform reports failure; any later instance only prints a warning.
 */
using UnityEngine;

/// <summary>
/// Reports scores to the platform's leaderboards.
/// </summary>
public class AchievementsAndScoresOperations : MonoBehaviour
{
	public static AchievementsAndScoresOperations instance;
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the AchievementsAndScoresOperations script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	public void reportScore(int score, string board)
	{
		Social.ReportScore(score, board, success => {
			if (!success)
			{
				print("Reporting the score to " + board + " failed");
			}
		});
	}
}
