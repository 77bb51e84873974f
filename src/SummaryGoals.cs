using UnityEngine;

/// <summary>
/// The summary's list of the current goals, one text a goal; empty slots stay blank.
/// </summary>
public class SummaryGoals : MonoBehaviour
{
	public CCText[] goalTexts;
	
	public void setupGoals()
	{
		for (int i = 0; i < goalTexts.Length; i++)
		{
			string id = i < GoalsData.CURRENT_GOAL_IDS.Length ? GoalsData.CURRENT_GOAL_IDS[i] : null;
			
			goalTexts[i].Font = FontLocalizer.getFont();
			goalTexts[i].renderer.materials = new Material[]{FontLocalizer.getSmooth()};
			goalTexts[i].Text = id == null ? string.Empty : (string)GoalsData.GOALS_DATA[id];
		}
	}
}
