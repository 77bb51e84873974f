using UnityEngine;

/// <summary>
/// Plays the music through its AudioSource from the start; pauseMusic pauses and resumes it.
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
	public static BackgroundMusic instance;
	
	private void Awake()
	{
		if (instance)
		{
			print("Only one instance of the BackgroundMusic script in a scene is allowed");
		} else {
			instance = this;
		}
	}
	
	void Start()
	{
		audio.Play();
	}
	
	public void pauseMusic(bool pause)
	{
		if (pause)
		{
			audio.Pause();
		}
		else
		{
			audio.Play();
		}
	}
}
