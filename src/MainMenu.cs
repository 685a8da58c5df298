/*
 * Holds a flag telling whether the main menu should ignore input.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public bool IgnoreInput { get; private set; }

	public void SetIgnoreInput(bool ignore) {
		IgnoreInput = ignore;
	}
}
