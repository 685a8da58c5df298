/*
 * Shows a message and keeps a retry action while tweened to position 0; hiding tweens to position
 * 1 and clears that action.
 */
using UnityEngine;
public class ErrorScreenHandler : MonoBehaviour {
	[SerializeField]
	private TextMesh errorTxt;
	
	System.Action retryCall = delegate {};
	
	public void ShowErrorScreen (string message, System.Action retryFunction){
		errorTxt.text = message;
		retryCall = retryFunction;
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0);
		
	}
	
	public void HideErrorScreen(){
		retryCall = delegate {};
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1);
	}
	
	void ErrorRetryPressed (){
		// Invoke before hiding, because HideErrorScreen replaces retryCall with an empty delegate.
		retryCall();
		HideErrorScreen();
	}
}
