using UnityEngine;

/// <summary>
/// The store button's coin, which turns while its animation is enabled.
/// </summary>
public class CoinButton : MonoBehaviour
{
	public GameObject coin;
	public float turnSpeed = 180f;
	
	private bool animating = true;
	
	public void enableAnimation(bool status)
	{
		animating = status;
	}
	
	void Update()
	{
		if (animating)
		{
			coin.transform.Rotate(0, turnSpeed * Time.deltaTime, 0);
		}
	}
}
