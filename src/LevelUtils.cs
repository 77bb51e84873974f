/// <summary>
/// Score and level rules: every three passed goals make a level, and the multiplier is the level
/// plus one.
/// </summary>
public class LevelUtils
{
	public static int score(int distance, int cherries)
	{
		return score(distance, cherries, multiplier());
	}
	
	public static int score(int distance, int cherries, int multiplier)
	{
		return (distance + cherries) * multiplier;
	}
	
	public static int getRealLevel()
	{
		int passedGoals = 0;
		foreach (string id in GoalsData.GOALS_IDS)
		{
			if (Configuration.passedGoal(id))
			{
				passedGoals++;
			}
		}
		return passedGoals / 3;
	}
	
	public static int multiplier()
	{
		return getRealLevel() + 1;
	}
}
