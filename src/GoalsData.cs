/*
 * Holds goal ids in shared static arrays and a table. It picks the first three goals not yet
 * passed as the current set. sendEvent sorts the time since first start into labelled ranges.
 */
using System.Collections;
using System.Collections.Generic;

public class GoalsData 
{
	public static string[] CURRENT_GOAL_IDS = new string[0];
	
	public static string[] GOALS_IDS = new string[0];
	public static Hashtable GOALS_DATA = new Hashtable();
	
	public static void setupCurrentGoals()
	{
		// Always allocates three slots and takes goals in GOALS_IDS order. With fewer than three
		// unpassed goals, the remaining slots stay null.
		CURRENT_GOAL_IDS = new string[3];
		int currentGoalIdsIndex = 0;
		for(int i = 0; i < GOALS_IDS.Length; i ++)
		{
			if(Configuration.passedGoal(GOALS_IDS[i]) == false && currentGoalIdsIndex < 3)
			{
				CURRENT_GOAL_IDS[currentGoalIdsIndex] = GOALS_IDS[i];
				currentGoalIdsIndex ++;
			}
		}
	}
	
	public static void sendEvent(string id)
	{
		Dictionary<string, string> flurryParams = new Dictionary<string, string>();
		
		int sec = (int)Configuration.timeFromFirstStart();
		
		string time;
		
		// Each branch covers a range from its lower bound up to, but not including, its upper
		// bound in seconds. For example, 100000 seconds is at least 86400 and below 172800, giving
		// "1d-2d".
		if(sec < 3600)
		{
			time = "< 1h";
		}
		else if(sec >= 3600 && sec < 86400)
		{
			time = "1h-1d";
		}
		else if(sec >= 86400 && sec < 172800)
		{
			time = "1d-2d";
		}
		else if(sec >= 172800 && sec < 259200)
		{
			time = "2d-3d";
		}
		else if(sec >= 259200 && sec < 432000)
		{
			time = "3d-5d";
		}
		else if(sec >= 432000 && sec < 864000)
		{
			time = "5d-10d";
		}
		else if(sec >= 864000 && sec < 1296000)
		{
			time = "10d-15d";
		}
		else if(sec >= 1296000 && sec < 1728000)
		{
			time = "15d-20d";
		}
		else if(sec >= 1728000 && sec < 2592000)
		{
			time = "20d-30d";
		}
		else if(sec >= 2592000 && sec < 3888000)
		{
			time = "30d-45d";
		}
		else if(sec >= 3888000 && sec < 5184000)
		{
			time = "45d-60d";
		}
		else if(sec >= 5184000)
		{
			time = "60d+";
		}
		else
		{
			time = "error..";
		}	
		
		
		flurryParams[id] = time;
	}
}
