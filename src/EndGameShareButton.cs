using UnityEngine;
using Prime31;

public class EndGameShareButton : MonoBehaviour 
{
	public GameObject androidIcon;
	public GameObject iosIcon;
	
	void Start () 
	{
#if !UNITY_IPHONE
		androidIcon.SetActive(true);
		iosIcon.SetActive(false);
#else
		androidIcon.SetActive(false);
		iosIcon.SetActive(true);
#endif
	}
}
