/*
 * Plays the game's sound effects through the AudioSource on this object, using static methods that
 * all go through one instance registered in Awake. Each method calls PlayOneShot with the global
 * listener volume capped at a per-sound limit. The bug methods pick a random clip from public
 * per-bug arrays chosen by an id string, and playBugJump plays only on a 20% roll. A static call
 * made before a SoundManager has woken has no instance to use.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake; any later copy prints a message and leaves it unchanged.
	/// </summary>
	public static SoundManager instance;
	
	public AudioClip jumpSound;
	public AudioClip movementLeftRightSound;
	public AudioClip countDownSecondSound;
	public AudioClip countDownGoSound;
	public AudioClip buttonSound;
	public AudioClip buySound;
	public AudioClip upgradeSound;
	public AudioClip endGameSound;
	public AudioClip hitSound;
	public AudioClip fallSound;
	public AudioClip greenCherrySound;
	public AudioClip melonSound;
	public AudioClip magnetSound;
	public AudioClip bridgeCollapseSound;
	public AudioClip completedGoalSound;
	
	private void Awake()
	{
		// Sets up the instance for the whole script
		if (instance) {
			print("Only one instance of the SoundManager script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	public static void playJump()
	{
		// Volume is the smaller of the listener volume and the cap: with listener volume 0.8 and a
		// cap of 1 this plays at 0.8, and with a cap of 0.3 it would play at 0.3.
		instance.audio.PlayOneShot(instance.jumpSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playMovementLeftRight()
	{
		instance.audio.PlayOneShot(instance.movementLeftRightSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playcountDownSecond()
	{
		// Countdown clips are capped at 0.3, so they are quieter than the 1-capped effects
		// whenever the listener volume is above 0.3.
		instance.audio.PlayOneShot(instance.countDownSecondSound, Mathf.Min(AudioListener.volume, 0.3f));
	}
	
	public static void playcountDownGo()
	{
		instance.audio.PlayOneShot(instance.countDownGoSound, Mathf.Min(AudioListener.volume, 0.3f));
	}
	
	public static void playButton()
	{
		instance.audio.PlayOneShot(instance.buttonSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playBuy()
	{
		instance.audio.PlayOneShot(instance.buySound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playUpgrade()
	{
		instance.audio.PlayOneShot(instance.upgradeSound, Mathf.Min(AudioListener.volume, 1f));
		
	}
	
	public static void playHit()
	{
		instance.audio.PlayOneShot(instance.hitSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playFall()
	{
		instance.audio.PlayOneShot(instance.fallSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playGreenCherry()
	{
		// Pickup sounds use a 0.1 cap, the lowest limit here.
		instance.audio.PlayOneShot(instance.greenCherrySound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playMelon()
	{
		instance.audio.PlayOneShot(instance.melonSound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playMagnet()
	{
		instance.audio.PlayOneShot(instance.magnetSound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playShield()
	{
		// Shield, mist and drunk all play magnetSound at the same 0.1 cap, so they sound the same
		// as the magnet.
		instance.audio.PlayOneShot(instance.magnetSound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playMist()
	{
		instance.audio.PlayOneShot(instance.magnetSound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playDrunk()
	{
		instance.audio.PlayOneShot(instance.magnetSound, Mathf.Min(AudioListener.volume, 0.1f));
	}
	
	public static void playEndGame()
	{
		instance.audio.PlayOneShot(instance.endGameSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playBridgeCollapse()
	{
		instance.audio.PlayOneShot(instance.bridgeCollapseSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	public static void playCompletedGoal()
	{
		instance.audio.PlayOneShot(instance.completedGoalSound, Mathf.Min(AudioListener.volume, 1f));
	}
	
	
	
	// ==================================================BUG SOUNDS
	// JUMPS
	public AudioClip[] BUG_1_JUMP_SOUNDS = new AudioClip[0];
	/// <summary>
	/// Each bug id has its own jump, hit and idle clip arrays. They start empty and are public, so
	/// they can be set in the inspector.
	/// </summary>
	public AudioClip[] BUG_2_JUMP_SOUNDS = new AudioClip[0];
	public AudioClip[] BUG_3_JUMP_SOUNDS = new AudioClip[0];
	
	// HITS
	public AudioClip[] BUG_1_HIT_SOUNDS = new AudioClip[0];
	public AudioClip[] BUG_2_HIT_SOUNDS = new AudioClip[0];
	public AudioClip[] BUG_3_HIT_SOUNDS = new AudioClip[0];
	
	// IDLES
	public AudioClip[] BUG_1_IDLE_SOUNDS = new AudioClip[0];
	public AudioClip[] BUG_2_IDLE_SOUNDS = new AudioClip[0];
	public AudioClip[] BUG_3_IDLE_SOUNDS = new AudioClip[0];
	
	
	public static void playBugJump(string bugId)
	{
		// The int overload of Random.Range excludes its upper bound, so p runs from 0 to 99 and
		// the check below passes for 20 of those 100 values.
		int p = Random.Range(0, 100);
		if(p < 20)	// 20% play
		{
			AudioClip[] _soundArray = new AudioClip[0];
			// bugs
			switch(bugId)
			{
				case "bug1":
					_soundArray = instance.BUG_1_JUMP_SOUNDS;
					break;
				case "bug2":
					_soundArray = instance.BUG_2_JUMP_SOUNDS;
					break;
				case "bug3":
					_soundArray = instance.BUG_3_JUMP_SOUNDS;
					break;
				// bug4 shares bug1's clips rather than having arrays of its own.
				case "bug4":
					_soundArray = instance.BUG_1_JUMP_SOUNDS;
					break;
			}
			// The int Random.Range excludes the max, so for a 3-clip array rndIndex is 0, 1 or 2.
			int rndIndex = Random.Range(0, (int)_soundArray.Length);
			instance.audio.PlayOneShot(_soundArray[rndIndex], Mathf.Min(AudioListener.volume, 0.3f));
		}
	}
	
	public static void playBugHit(string bugId)
	{
		// Unlike playBugJump, hit sounds play on every call with no random roll.
		AudioClip[] _soundArray = new AudioClip[0];
		// bugs
		switch(bugId)
		{
			case "bug1":
				_soundArray = instance.BUG_1_HIT_SOUNDS;
				break;
			case "bug2":
				_soundArray = instance.BUG_2_HIT_SOUNDS;
				break;
			case "bug3":
				_soundArray = instance.BUG_3_HIT_SOUNDS;
				break;
			case "bug4":
				_soundArray = instance.BUG_1_HIT_SOUNDS;
				break;
		}
		int rndIndex = Random.Range(0, (int)_soundArray.Length);
		instance.audio.PlayOneShot(_soundArray[rndIndex], Mathf.Min(AudioListener.volume, 0.3f));
	}
	
	public static void playBugIdle(string bugId)
	{
		AudioClip[] _soundArray = new AudioClip[0];
		// bugs
		switch(bugId)
		{
			case "bug1":
				_soundArray = instance.BUG_1_IDLE_SOUNDS;
				break;
			case "bug2":
				_soundArray = instance.BUG_2_IDLE_SOUNDS;
				break;
			case "bug3":
				_soundArray = instance.BUG_3_IDLE_SOUNDS;
				break;
			case "bug4":
				_soundArray = instance.BUG_1_IDLE_SOUNDS;
				break;
		}
		int rndIndex = Random.Range(0, (int)_soundArray.Length);
		instance.audio.PlayOneShot(_soundArray[rndIndex], Mathf.Min(AudioListener.volume, 0.3f));
	}
	
	/// <summary>
	/// Happy reuses the jump arrays at the same 0.3 cap, but without the 20% roll that playBugJump
	/// applies.
	/// </summary>
	public static void playBugHappy(string bugId)
	{
		AudioClip[] _soundArray = new AudioClip[0];
		// bugs
		switch(bugId)
		{
			case "bug1":
				_soundArray = instance.BUG_1_JUMP_SOUNDS;
				break;
			case "bug2":
				_soundArray = instance.BUG_2_JUMP_SOUNDS;
				break;
			case "bug3":
				_soundArray = instance.BUG_3_JUMP_SOUNDS;
				break;
			case "bug4":
				_soundArray = instance.BUG_1_JUMP_SOUNDS;
				break;
		}
		int rndIndex = Random.Range(0, (int)_soundArray.Length);
		instance.audio.PlayOneShot(_soundArray[rndIndex], Mathf.Min(AudioListener.volume, 0.3f));
	}
}
