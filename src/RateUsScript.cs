/*
 * Handles the three buttons of a rate-us panel. Each handler re-enables main-menu input and tweens
 * the panel to position index 1. Yes and don't-show set HasRatedUs, and yes also adds 30 coins.
 */
using UnityEngine;

public class RateUsScript : MonoBehaviour {

	public AnimateTweenUsingPositionArray self;

	private MainMenu menu;

	// Use this for initialization
	void Start () {
		// Start must run before any handler, because each handler dereferences menu.
		menu = GameObject.FindObjectOfType<MainMenu>();
	}
	
	public void OnYes()
	{
		menu.SetIgnoreInput(false);
		Application.OpenURL("market://details?id=com.example.monstergame");
		PreferenceManager.HasRatedUs = true;
		Constants.incrementPlayerCoins(30);
		self.MoveToPostion(1, false, 0f);
	}

	public void OnMayBe()
	{
		menu.SetIgnoreInput(false);
		self.MoveToPostion(1, false, 0f);
	}

	
	public void OnDontShow()
	{
		menu.SetIgnoreInput(false);
		PreferenceManager.HasRatedUs = true;
		self.MoveToPostion(1, false, 0f);
	}
}
