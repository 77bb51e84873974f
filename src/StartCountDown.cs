using UnityEngine;

/// <summary>
/// Counts 3, 2, 1, GO, each step with its sound and a tween on this object, then sends complete to
/// target when there is one.
/// </summary>
public class StartCountDown : MonoBehaviour
{
	private static string[] STEPS = {"3", "2", "1", "GO"};
	
	public CCText countText;
	public float stepTime = 1f;
	
	private string completeCallback;
	private GameObject callbackTarget;
	private int step;
	
	public void startCountDown(string complete, GameObject target)
	{
		completeCallback = complete;
		callbackTarget = target;
		step = 0;
		showStep();
	}
	
	private void showStep()
	{
		if (step < STEPS.Length - 1)
		{
			SoundManager.playcountDownSecond();
		}
		else
		{
			SoundManager.playcountDownGo();
		}
		
		countText.Text = STEPS[step];
		iTween.ScaleFrom(gameObject, iTween.Hash("x", 0, "y", 0, "time", stepTime, "easetype", "easeOutBack", "oncomplete", "onStepScaled"));
	}
	
	private void onStepScaled()
	{
		step++;
		if (step < STEPS.Length)
		{
			showStep();
			return;
		}
		
		countText.Text = string.Empty;
		if (callbackTarget != null)
		{
			callbackTarget.SendMessage(completeCallback);
		}
	}
}
