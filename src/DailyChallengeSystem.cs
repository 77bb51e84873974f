using UnityEngine;
using System.Collections;

public class DailyChallengeSystem : MonoBehaviour
{
	//Create your own SERVER_TIME_SERVICE string here to fire a response from your own server
	//Based on the string's value, it will either provide a date in a yyyymmdd or a timestamp format
	private const string SERVER_TIME_SERVICE = "http://mobile.game-server.example/ultimate/server-time";
	
	/// <summary>
	/// The amount of coins the user gets when he finished a daily challange
	/// </summary>
	public static int DCS_LETER_AWARD = 100;
	
	/// <summary>
	/// Beginning of DGS system. (1394539200).
	/// </summary>
	private const int BEGINING_OF_DGS = 1394539200;
	
	/// <summary>
	/// One day have 86400 sec 
	/// 24hours*60minutes*60sec = 86400 sec 
	/// </summary>
	private const int SECONDS_IN_ONE_DAY = 86400;
	
	/// <summary>
	/// List of daily challange words
	/// </summary>
	public static string[] WORDS_LIST =
	{
		"queen", "card", "break", "again", "stone", "beam", "green", "react", "jump", "racer", "shine", "maze", "brave", "joke", "level", "great",
		"ninja", "pizza", "jewel", "might", "floor", "paint", "dust", "melon", "clown", "move", "fire", "meter", "micro", "eagle", "glass", "onion",
		"dash", "dots", "tiny", "fruit", "retro", "tweet", "ocean", "vital", "light", "rock", "climb", "plum", "moon", "rain", "miles", "fans",
		"label", "house", "proud", "cave", "leaf", "lucky", "sunny", "unite", "pink", "bolt", "quake", "feel", "turbo", "frog", "panda", "hello",
		"hawk", "pines", "magic", "intro", "small", "lake", "olive", "frame", "smile", "laugh", "chase", "dream", "shape", "hobby", "crash",
		"hint", "fall", "cute", "snow", "leap", "flash", "rate", "world", "juice", "coin", "speed", "bugs", "combo", "hazel", "trees", "rally",
		"river", "catch", "pile", "ahead", "lotus", "power", "funny", "water", "earth", "swipe", "slide", "crab", "enjoy" 
	};
	
	
	public static DailyChallengeSystem instance;
	
	/// <summary>
	/// The current index of the word in  the word list
	/// This will be used to retrieve the current word from the word list
	/// current word = WORDS_LIST[currentWordIndex]
	/// </summary>
	public int currentWordIndex = -1; //wrong data at the application start (if minusone this is wrong)
	
	public void Awake()
	{
		// A second instance keeps the first one and leaves itself inactive but alive in the scene.
		if(instance)
		{
			print("Only one instance of the DailyChallengeSystem script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
	void Start()
	{		
		refresh();
	}
	
	/// <summary>
	/// Force the system to get fresh data from the server
	/// </summary>
	public void refresh()
	{
		//ask server for currents time
		StartCoroutine(ServerTime.instance.askForTime());
		
		//get new values
		StartCoroutine(getCurrentData());
	}
	
	/// <summary>
	/// Gets the current data.
	/// </summary>
	/// <returns>
	/// FALSE if the server time could not be retrieved.
	/// </returns>
	private IEnumerator getCurrentData()
	{
		//as long as the server request has not finished, wait
		while(ServerTime.instance.conState == CONNECTION_STATE.UNDEFINED || ServerTime.instance.conState == CONNECTION_STATE.PENDING)
		{
			yield return null;//wait for next frame
		}
		
		//check if we are connected to the server and are able to get the time
		if(ServerTime.instance.conState == CONNECTION_STATE.FAILED)
		{
			//mark the data as crap
			currentWordIndex = -1;
			yield return false;
		}
		else
		{
			//calculate the current daily challenge word's index in the word list array
			int currentDay = (ServerTime.instance.serverTime - BEGINING_OF_DGS) / SECONDS_IN_ONE_DAY;
			
			//check if we already cycled through all words in the list
			if(currentDay > WORDS_LIST.Length -1)
			{
				//we cycled already, in this case reset it by using the modulus
				currentWordIndex = currentDay%WORDS_LIST.Length;
			}
			else
			{
				//get the current word
				currentWordIndex = currentDay;
			}
			
			//check if we are still have the same word as the last time the user player
			if(currentDay > Configuration.lastDayPlayed())
			{
				//remove all the letters the user might have found
				Configuration.currentLetter(0);
				
				//save the new day
				Configuration.lastDayPlayed(currentDay);
			}
		}
	}
}
